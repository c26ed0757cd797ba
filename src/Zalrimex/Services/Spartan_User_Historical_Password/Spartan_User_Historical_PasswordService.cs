/*
 * Service for Spartan_User_Historical_Password rows keyed by int, covering lookup, two forms of
 * SelAll, paging, insert, update and a key-only Delete. The class defines only the constructor and
 * ListaSelAll, leaving the remaining interface members to BaseService and the injected repository.
 * A count for a paged listing comes from ListaSelAllCount, which takes the filter alone.
 */
namespace Zalrimex.Services.Spartan_User_Historical_Password
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_User_Historical_Password;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_Historical_PasswordService
    {
        Spartan_User_Historical_Password GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_User_Historical_Password> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// Two string arguments select this overload rather than the bool-first one, so SelAll(w,
        /// o) and SelAll(false, w, o) resolve to different members.
        /// </summary>
        IList<Spartan_User_Historical_Password> SelAll(string where, string order);
        IList<Spartan_User_Historical_Password> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_Historical_PasswordPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Historical_Password entity);
        int Update(Spartan_User_Historical_Password entity);
        bool Delete(int Key);
    }

    public class Spartan_User_Historical_PasswordService : BaseService<Spartan_User_Historical_Password, int>, ISpartan_User_Historical_PasswordService
    {
        public Spartan_User_Historical_PasswordService(IRepository<Spartan_User_Historical_Password> repository) : base(repository)
        {
        }

        public Spartan_User_Historical_PasswordPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_Historical_PasswordPagingModel { Spartan_User_Historical_Passwords = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
