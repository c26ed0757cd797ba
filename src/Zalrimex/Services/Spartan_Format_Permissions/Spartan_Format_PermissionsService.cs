/*
 * Provides Spartan_Format_Permissions records keyed by int. The service declares no fields: the
 * repository goes straight to the BaseService constructor, which also supplies every interface
 * member except ListaSelAll.
 */
namespace Zalrimex.Services.Spartan_Format_Permissions
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Format_Permissions;
    using Zalrimex.Core.Data;

    public interface ISpartan_Format_PermissionsService
    {
        Spartan_Format_Permissions GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Format_Permissions> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Format_Permissions> SelAllComplete(bool ConRelaciones = false);
        Spartan_Format_PermissionsPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Unlike SelAll and ListaSelAll, where has no default here, so each caller must supply a
        /// filter string, even an empty one.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Spartan_Format_Permissions entity);
        int Update(Spartan_Format_Permissions entity);
        bool Delete(int Key);
    }

    public class Spartan_Format_PermissionsService : BaseService<Spartan_Format_Permissions, int>, ISpartan_Format_PermissionsService
    {
        public Spartan_Format_PermissionsService(IRepository<Spartan_Format_Permissions> repository) : base(repository)
        {
        }

        public Spartan_Format_PermissionsPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The list lands in the property named Spartan_Format_Permissionss, as spelled.
            return new Spartan_Format_PermissionsPagingModel { Spartan_Format_Permissionss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
