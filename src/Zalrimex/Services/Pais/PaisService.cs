/*
 * Offers CRUD, listing and paging for one entity keyed by int. Everything but ListaSelAll is
 * inherited from BaseService, and ListaSelAll wraps the inherited Pagina output.
 */
namespace Zalrimex.Services.Pais
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Pais;
    using Zalrimex.Core.Data;

    public interface IPaisService
    {
        Pais GetByKey(int Key, bool ConRelaciones = false);
        IList<Pais> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Pais> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Through the interface, where and order default to empty strings. On the concrete class
        /// they must be passed.
        /// </summary>
        PaisPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Pais entity);
        int Update(Pais entity);
        int Update_Datos_Generales(Pais entity);
        bool Delete(int Key);
    }

    public class PaisService : BaseService<Pais, int>, IPaisService
    {
        public PaisService(IRepository<Pais> repository) : base(repository)
        {
        }

        public PaisPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new PaisPagingModel { Paiss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
