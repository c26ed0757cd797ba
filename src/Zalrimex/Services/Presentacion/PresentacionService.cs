/*
 * Serves Presentacion records. BaseService, keyed by int and built on the injected repository,
 * covers every interface member except ListaSelAll, which wraps a Pagina page in a paging model.
 */
namespace Zalrimex.Services.Presentacion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Presentacion;
    using Zalrimex.Core.Data;

    public interface IPresentacionService
    {
        Presentacion GetByKey(int Key, bool ConRelaciones = false);
        IList<Presentacion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Presentacion> SelAllComplete(bool ConRelaciones = false);
        PresentacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Presentacion entity);
        int Update(Presentacion entity);
        int Update_Datos_Generales(Presentacion entity);
        bool Delete(int Key);
    }

    public class PresentacionService : BaseService<Presentacion, int>, IPresentacionService
    {
        /// <summary>
        /// The repository goes straight to BaseService, and no other state is held here.
        /// </summary>
        public PresentacionService(IRepository<Presentacion> repository) : base(repository)
        {
        }

        public PresentacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only Presentacions is filled, and other model properties keep their defaults.
            return new PresentacionPagingModel { Presentacions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
