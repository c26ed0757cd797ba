/*
 * Int-keyed service for Sustancias. It inherits lookup, listing, counting, insert, both updates
 * and delete from BaseService and adds only ListaSelAll.
 */
namespace Zalrimex.Services.Sustancias
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Sustancias;
    using Zalrimex.Core.Data;

    public interface ISustanciasService
    {
        Sustancias GetByKey(int Key, bool ConRelaciones = false);
        IList<Sustancias> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Sustancias> SelAllComplete(bool ConRelaciones = false);
        SustanciasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Sustancias entity);
        int Update(Sustancias entity);
        /// <summary>
        /// Update_Datos_Generales is a second update path next to Update, and it is served by
        /// BaseService.
        /// </summary>
        int Update_Datos_Generales(Sustancias entity);
        bool Delete(int Key);
    }

    public class SustanciasService : BaseService<Sustancias, int>, ISustanciasService
    {
        public SustanciasService(IRepository<Sustancias> repository) : base(repository)
        {
        }

        /// <summary>
        /// This signature omits the interface's defaults, so ListaSelAll(0, 20) compiles only
        /// through ISustanciasService. On a SustanciasService variable, where and order must be
        /// given.
        /// </summary>
        public SustanciasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new SustanciasPagingModel { Sustanciass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
