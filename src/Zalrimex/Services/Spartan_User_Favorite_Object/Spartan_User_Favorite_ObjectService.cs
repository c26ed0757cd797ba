/*
 * Service for Spartan_User_Favorite_Object rows keyed by int, with reads, paging, insert and
 * update but no delete on the interface. Besides the usual SelAll, the interface declares a second
 * SelAll that takes only where and order. The class writes its constructor and ListaSelAll; both
 * SelAll overloads and the other members come from BaseService.
 */
namespace Zalrimex.Services.Spartan_User_Favorite_Object
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_User_Favorite_Object;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_Favorite_ObjectService
    {
        Spartan_User_Favorite_Object GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_User_Favorite_Object> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// A call with two strings, such as SelAll("x", "y"), binds to this overload, while
        /// SelAll() or a call that starts with a bool binds to the one above.
        /// </summary>
        IList<Spartan_User_Favorite_Object> SelAll(string where, string order);
        IList<Spartan_User_Favorite_Object> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_Favorite_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Favorite_Object entity);
        int Update(Spartan_User_Favorite_Object entity);
    }

    public class Spartan_User_Favorite_ObjectService : BaseService<Spartan_User_Favorite_Object, int>, ISpartan_User_Favorite_ObjectService
    {
        public Spartan_User_Favorite_ObjectService(IRepository<Spartan_User_Favorite_Object> repository) : base(repository)
        {
        }

        public Spartan_User_Favorite_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_Favorite_ObjectPagingModel { Spartan_User_Favorite_Objects = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
