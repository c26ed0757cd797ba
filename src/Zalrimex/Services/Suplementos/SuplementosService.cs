/*
 * Suplementos records are looked up, listed, paged, counted, inserted, updated and deleted by int
 * key through ISuplementosService, with BaseService doing the work.
 */
namespace Zalrimex.Services.Suplementos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Suplementos;
    using Zalrimex.Core.Data;

    public interface ISuplementosService
    {
        Suplementos GetByKey(int Key, bool ConRelaciones = false);
        IList<Suplementos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Suplementos> SelAllComplete(bool ConRelaciones = false);
        SuplementosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Suplementos entity);
        int Update(Suplementos entity);
        int Update_Datos_Generales(Suplementos entity);
        bool Delete(int Key);
    }

    public class SuplementosService : BaseService<Suplementos, int>, ISuplementosService
    {
        /// <summary>
        /// Passes the injected repository to the base class, and no local field or setup is needed.
        /// </summary>
        public SuplementosService(IRepository<Suplementos> repository) : base(repository)
        {
        }

        /// <summary>
        /// Delegates the page query to Pagina and returns the result in a new
        /// SuplementosPagingModel.
        /// </summary>
        public SuplementosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new SuplementosPagingModel { Suplementoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
