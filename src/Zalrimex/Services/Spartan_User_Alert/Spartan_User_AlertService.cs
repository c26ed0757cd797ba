/*
 * Service for Spartan_User_Alert rows keyed by int, providing reads, paging, insert and update; no
 * delete is exposed through the interface. The class adds only ListaSelAll to what it inherits
 * from BaseService, and the constructor hands the repository to that base. ConRelaciones defaults
 * to false on the lookup and list calls.
 */
namespace Zalrimex.Services.Spartan_User_Alert
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_User_Alert;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_AlertService
    {
        Spartan_User_Alert GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_User_Alert> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User_Alert> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_AlertPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Alert entity);
        int Update(Spartan_User_Alert entity);
    }

    public class Spartan_User_AlertService : BaseService<Spartan_User_Alert, int>, ISpartan_User_AlertService
    {
        public Spartan_User_AlertService(IRepository<Spartan_User_Alert> repository) : base(repository)
        {
        }

        /// <summary>
        /// Pagina's result is placed in a fresh paging model, and nothing else is set.
        /// </summary>
        public Spartan_User_AlertPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_AlertPagingModel { Spartan_User_Alerts = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
