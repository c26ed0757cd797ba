/*
 * Tipo_de_Accion_Notificacion records are served by int key through an interface whose lookup,
 * list, count, insert, update and delete members all come from BaseService. Only the paging
 * wrapper is left to this class.
 */
namespace Zalrimex.Services.Tipo_de_Accion_Notificacion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_Accion_Notificacion;
    using Zalrimex.Core.Data;

    public interface ITipo_de_Accion_NotificacionService
    {
        Tipo_de_Accion_Notificacion GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_Accion_Notificacion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_Accion_Notificacion> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_Accion_NotificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_Accion_Notificacion entity);
        int Update(Tipo_de_Accion_Notificacion entity);
        /// <summary>
        /// Update_Datos_Generales is a second update entry point beside Update, and it is also
        /// inherited.
        /// </summary>
        int Update_Datos_Generales(Tipo_de_Accion_Notificacion entity);
        bool Delete(int Key);
    }

    public class Tipo_de_Accion_NotificacionService : BaseService<Tipo_de_Accion_Notificacion, int>, ITipo_de_Accion_NotificacionService
    {
        public Tipo_de_Accion_NotificacionService(IRepository<Tipo_de_Accion_Notificacion> repository) : base(repository)
        {
        }

        /// <summary>
        /// Builds a new Tipo_de_Accion_NotificacionPagingModel from Pagina's rows. Calls typed as
        /// the class must supply where and order, since only the interface declares their defaults.
        /// </summary>
        public Tipo_de_Accion_NotificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_Accion_NotificacionPagingModel { Tipo_de_Accion_Notificacions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
