/*
 * Service for Spartan_User_Role rows keyed by int, exposing lookup, listing, paging, insert,
 * update and a Delete that takes only the key. The role-scoped deletes in the rule services check
 * ownership first, but this one does not take a role. The class itself adds ListaSelAll, and
 * everything else is inherited from BaseService.
 */
namespace Zalrimex.Services.Spartan_User_Role
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_User_Role;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_RoleService
    {
        Spartan_User_Role GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_User_Role> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User_Role> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_RolePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Role entity);
        int Update(Spartan_User_Role entity);
        bool Delete(int Key);
    }

    public class Spartan_User_RoleService : BaseService<Spartan_User_Role, int>, ISpartan_User_RoleService
    {
        public Spartan_User_RoleService(IRepository<Spartan_User_Role> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface supplies empty-string defaults for where and order, but this
        /// implementation declares none.
        /// </summary>
        public Spartan_User_RolePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_RolePagingModel { Spartan_User_Roles = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
