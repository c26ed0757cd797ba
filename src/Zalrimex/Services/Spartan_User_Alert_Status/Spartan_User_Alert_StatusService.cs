/*
 * Service for Spartan_User_Alert_Status rows with a short key, offering lookup, listing, paging,
 * insert and update. The class contributes its constructor and ListaSelAll; the rest of the
 * interface is met by BaseService<Spartan_User_Alert_Status, short>. An int key such as 40000
 * cannot be passed to GetByKey without an explicit cast, because it exceeds the short range.
 */
namespace Zalrimex.Services.Spartan_User_Alert_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_User_Alert_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_Alert_StatusService
    {
        Spartan_User_Alert_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_User_Alert_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User_Alert_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_Alert_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Alert_Status entity);
        int Update(Spartan_User_Alert_Status entity);
    }

    public class Spartan_User_Alert_StatusService : BaseService<Spartan_User_Alert_Status, short>, ISpartan_User_Alert_StatusService
    {
        public Spartan_User_Alert_StatusService(IRepository<Spartan_User_Alert_Status> repository) : base(repository)
        {
        }

        /// <summary>
        /// Called through the class, where and order have no defaults and must be supplied.
        /// </summary>
        public Spartan_User_Alert_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_Alert_StatusPagingModel { Spartan_User_Alert_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
