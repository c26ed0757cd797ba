/*
 * Serves Solicitud_de_Soporte records through ISolicitud_de_SoporteService.
 * BaseService<Solicitud_de_Soporte, int> provides the lookup, listing, counting and write members
 * over the injected repository. The class itself adds only ListaSelAll, which places Pagina's
 * result in a Solicitud_de_SoportePagingModel.
 */
namespace Zalrimex.Services.Solicitud_de_Soporte
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Solicitud_de_Soporte;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Besides Update, the interface exposes Update_Datos_Generales, and both take the whole entity
    /// and return an int. Both are inherited from BaseService, which decides how they differ.
    /// </summary>
    public interface ISolicitud_de_SoporteService
    {
        Solicitud_de_Soporte GetByKey(int Key, bool ConRelaciones = false);
        IList<Solicitud_de_Soporte> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Solicitud_de_Soporte> SelAllComplete(bool ConRelaciones = false);
        Solicitud_de_SoportePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Solicitud_de_Soporte entity);
        int Update(Solicitud_de_Soporte entity);
        int Update_Datos_Generales(Solicitud_de_Soporte entity);
        bool Delete(int Key);
    }

    public class Solicitud_de_SoporteService : BaseService<Solicitud_de_Soporte, int>, ISolicitud_de_SoporteService
    {
        public Solicitud_de_SoporteService(IRepository<Solicitud_de_Soporte> repository) : base(repository)
        {
        }

        /// <summary>
        /// Passes the paging and filter arguments to Pagina untouched. The defaults of "" for where
        /// and order exist only on the interface, so a direct call must supply them.
        /// </summary>
        public Solicitud_de_SoportePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Solicitud_de_SoportePagingModel { Solicitud_de_Soportes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
