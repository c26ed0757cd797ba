/*
 * Tipo_Dia_Notificacion records are read and written by int key through
 * ITipo_Dia_NotificacionService. BaseService implements its members, except for the paging wrapper
 * below.
 */
namespace Zalrimex.Services.Tipo_Dia_Notificacion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_Dia_Notificacion;
    using Zalrimex.Core.Data;

    public interface ITipo_Dia_NotificacionService
    {
        Tipo_Dia_Notificacion GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_Dia_Notificacion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_Dia_Notificacion> SelAllComplete(bool ConRelaciones = false);
        Tipo_Dia_NotificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_Dia_Notificacion entity);
        int Update(Tipo_Dia_Notificacion entity);
        int Update_Datos_Generales(Tipo_Dia_Notificacion entity);
        bool Delete(int Key);
    }

    public class Tipo_Dia_NotificacionService : BaseService<Tipo_Dia_Notificacion, int>, ITipo_Dia_NotificacionService
    {
        /// <summary>
        /// The injected repository is passed straight to the base constructor, and no other setup
        /// happens here.
        /// </summary>
        public Tipo_Dia_NotificacionService(IRepository<Tipo_Dia_Notificacion> repository) : base(repository)
        {
        }

        /// <summary>
        /// Calls Pagina with the arguments in their declared order and returns a new model whose
        /// Tipo_Dia_Notificacions list holds the result.
        /// </summary>
        public Tipo_Dia_NotificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_Dia_NotificacionPagingModel { Tipo_Dia_Notificacions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
