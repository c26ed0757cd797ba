/*
 * Serves Detalle_Frecuencia_Notificaciones records through BaseService over an injected
 * repository. The class writes only ListaSelAll. That method forwards its four arguments to the
 * inherited Pagina and stores the returned list in the Detalle_Frecuencia_Notificacioness property
 * of a new paging model; the other members are inherited.
 */
namespace Zalrimex.Services.Detalle_Frecuencia_Notificaciones
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Frecuencia_Notificaciones;
    using Zalrimex.Core.Data;

    public interface IDetalle_Frecuencia_NotificacionesService
    {
        Detalle_Frecuencia_Notificaciones GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Frecuencia_Notificaciones> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Frecuencia_Notificaciones> SelAllComplete(bool ConRelaciones = false);
        Detalle_Frecuencia_NotificacionesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Frecuencia_Notificaciones entity);
        int Update(Detalle_Frecuencia_Notificaciones entity);
        int Update_Datos_Generales(Detalle_Frecuencia_Notificaciones entity);
        bool Delete(int Key);
    }

    /// <summary>
    /// The class holds no state of its own; all data access runs through the repository held by the
    /// base.
    /// </summary>
    public class Detalle_Frecuencia_NotificacionesService : BaseService<Detalle_Frecuencia_Notificaciones, int>, IDetalle_Frecuencia_NotificacionesService
    {
        public Detalle_Frecuencia_NotificacionesService(IRepository<Detalle_Frecuencia_Notificaciones> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface declares defaults for where and order, but this declaration does not, so
        /// direct calls must pass all four arguments.
        /// </summary>
        public Detalle_Frecuencia_NotificacionesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Frecuencia_NotificacionesPagingModel { Detalle_Frecuencia_Notificacioness = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
