/*
 * Serves Roles_para_Notificar records through BaseService, keyed by int. The class contributes
 * only ListaSelAll, which wraps one inherited Pagina page in a Roles_para_NotificarPagingModel.
 */
namespace Zalrimex.Services.Roles_para_Notificar
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Roles_para_Notificar;
    using Zalrimex.Core.Data;

    public interface IRoles_para_NotificarService
    {
        Roles_para_Notificar GetByKey(int Key, bool ConRelaciones = false);
        IList<Roles_para_Notificar> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Roles_para_Notificar> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These empty-string defaults reach only callers that use the interface, because the class
        /// version requires all four arguments.
        /// </summary>
        Roles_para_NotificarPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Roles_para_Notificar entity);
        int Update(Roles_para_Notificar entity);
        int Update_Datos_Generales(Roles_para_Notificar entity);
        bool Delete(int Key);
    }

    public class Roles_para_NotificarService : BaseService<Roles_para_Notificar, int>, IRoles_para_NotificarService
    {
        public Roles_para_NotificarService(IRepository<Roles_para_Notificar> repository) : base(repository)
        {
        }

        public Roles_para_NotificarPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The arguments pass to Pagina unchanged, and only Roles_para_Notificars is filled.
            return new Roles_para_NotificarPagingModel { Roles_para_Notificars = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
