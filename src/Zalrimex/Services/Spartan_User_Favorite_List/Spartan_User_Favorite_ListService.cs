/*
 * Service for Spartan_User_Favorite_List rows keyed by int, covering lookup, listing, paging,
 * insert and update; the interface declares no delete. The constructor passes the repository to
 * BaseService, which supplies every member the class does not write, so the behaviour of the reads
 * and writes lives there. ListaSelAll only repackages Pagina's output.
 */
namespace Zalrimex.Services.Spartan_User_Favorite_List
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_User_Favorite_List;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_Favorite_ListService
    {
        Spartan_User_Favorite_List GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_User_Favorite_List> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User_Favorite_List> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_Favorite_ListPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Favorite_List entity);
        int Update(Spartan_User_Favorite_List entity);
    }

    public class Spartan_User_Favorite_ListService : BaseService<Spartan_User_Favorite_List, int>, ISpartan_User_Favorite_ListService
    {
        public Spartan_User_Favorite_ListService(IRepository<Spartan_User_Favorite_List> repository) : base(repository)
        {
        }

        /// <summary>
        /// The parameters go to Pagina in the order they arrive, and the wrapper adds nothing else.
        /// </summary>
        public Spartan_User_Favorite_ListPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_Favorite_ListPagingModel { Spartan_User_Favorite_Lists = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
