/*
 * Tipo_Frecuencia_Notificacion records are handled by int key. The interface lists the operations,
 * and BaseService<Tipo_Frecuencia_Notificacion, int> supplies all of them except ListaSelAll,
 * which this class builds on the inherited Pagina.
 */
namespace Zalrimex.Services.Tipo_Frecuencia_Notificacion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion;
    using Zalrimex.Core.Data;

    public interface ITipo_Frecuencia_NotificacionService
    {
        Tipo_Frecuencia_Notificacion GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_Frecuencia_Notificacion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_Frecuencia_Notificacion> SelAllComplete(bool ConRelaciones = false);
        Tipo_Frecuencia_NotificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_Frecuencia_Notificacion entity);
        int Update(Tipo_Frecuencia_Notificacion entity);
        /// <summary>
        /// Update_Datos_Generales is a separate update entry point beside Update. Both come from
        /// the base class and return an int.
        /// </summary>
        int Update_Datos_Generales(Tipo_Frecuencia_Notificacion entity);
        bool Delete(int Key);
    }

    public class Tipo_Frecuencia_NotificacionService : BaseService<Tipo_Frecuencia_Notificacion, int>, ITipo_Frecuencia_NotificacionService
    {
        public Tipo_Frecuencia_NotificacionService(IRepository<Tipo_Frecuencia_Notificacion> repository) : base(repository)
        {
        }

        /// <summary>
        /// Sets only the Tipo_Frecuencia_Notificacions list on the new model it returns.
        /// </summary>
        public Tipo_Frecuencia_NotificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_Frecuencia_NotificacionPagingModel { Tipo_Frecuencia_Notificacions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
