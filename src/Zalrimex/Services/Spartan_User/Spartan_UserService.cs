/*
 * Service for Spartan_User rows keyed by int, and unlike several sibling services its interface
 * includes a key-only Delete. Only the constructor and ListaSelAll are written here; every other
 * member, Delete included, comes from BaseService over the injected repository.
 */
namespace Zalrimex.Services.Spartan_User
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_User;
    using Zalrimex.Core.Data;

    public interface ISpartan_UserService
    {
        Spartan_User GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_User> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User> SelAllComplete(bool ConRelaciones = false);
        Spartan_UserPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User entity);
        int Update(Spartan_User entity);
        bool Delete(int Key);
    }

    public class Spartan_UserService : BaseService<Spartan_User, int>, ISpartan_UserService
    {
        public Spartan_UserService(IRepository<Spartan_User> repository) : base(repository)
        {
        }

        /// <summary>
        /// where and order must both be given here, because the empty-string defaults exist only on
        /// the interface.
        /// </summary>
        public Spartan_UserPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_UserPagingModel { Spartan_Users = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
