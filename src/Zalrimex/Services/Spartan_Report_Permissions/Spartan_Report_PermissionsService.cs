/*
 * Serves Spartan_Report_Permissions records with an int key through the generic BaseService, which
 * receives the repository in the constructor. Only the paging result needs local code: the page
 * comes from the inherited Pagina and is placed in the collection property of the paging model.
 */
namespace Zalrimex.Services.Spartan_Report_Permissions
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Permissions;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_PermissionsService
    {
        /// <summary>
        /// The int Key matches the second type argument of BaseService, which lets inherited
        /// members satisfy the GetByKey and Delete signatures.
        /// </summary>
        Spartan_Report_Permissions GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Report_Permissions> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Permissions> SelAllComplete(bool ConRelaciones = false);
        Spartan_Report_PermissionsPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Permissions entity);
        int Update(Spartan_Report_Permissions entity);
        bool Delete(int Key);
    }

    public class Spartan_Report_PermissionsService : BaseService<Spartan_Report_Permissions, int>, ISpartan_Report_PermissionsService
    {
        public Spartan_Report_PermissionsService(IRepository<Spartan_Report_Permissions> repository) : base(repository)
        {
        }

        public Spartan_Report_PermissionsPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Report_PermissionsPagingModel { Spartan_Report_Permissionss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
