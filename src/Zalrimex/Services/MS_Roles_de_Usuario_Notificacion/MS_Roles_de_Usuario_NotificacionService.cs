/*
 * Exposes CRUD, listing, counting and paging for one int-keyed entity through an interface.
 * BaseService supplies every member except ListaSelAll. The constructor passes the repository to
 * the base, and ListaSelAll forwards to the inherited Pagina and wraps the page it returns.
 */
namespace Zalrimex.Services.MS_Roles_de_Usuario_Notificacion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Roles_de_Usuario_Notificacion;
    using Zalrimex.Core.Data;

    public interface IMS_Roles_de_Usuario_NotificacionService
    {
        MS_Roles_de_Usuario_Notificacion GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Roles_de_Usuario_Notificacion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Roles_de_Usuario_Notificacion> SelAllComplete(bool ConRelaciones = false);
        MS_Roles_de_Usuario_NotificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Unlike ListaSelAll, this filter parameter has no default, so every caller must pass a
        /// where string, even an empty one.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(MS_Roles_de_Usuario_Notificacion entity);
        int Update(MS_Roles_de_Usuario_Notificacion entity);
        int Update_Datos_Generales(MS_Roles_de_Usuario_Notificacion entity);
        bool Delete(int Key);
    }

    public class MS_Roles_de_Usuario_NotificacionService : BaseService<MS_Roles_de_Usuario_Notificacion, int>, IMS_Roles_de_Usuario_NotificacionService
    {
        public MS_Roles_de_Usuario_NotificacionService(IRepository<MS_Roles_de_Usuario_Notificacion> repository) : base(repository)
        {
        }

        /// <summary>
        /// Arguments reach Pagina unchanged. For example, ListaSelAll(40, 20, "", "") passes 40, 20
        /// and two empty strings, and no range or null check is made here.
        /// </summary>
        public MS_Roles_de_Usuario_NotificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Roles_de_Usuario_NotificacionPagingModel { MS_Roles_de_Usuario_Notificacions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
