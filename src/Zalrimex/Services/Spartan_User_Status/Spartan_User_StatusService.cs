/*
 * Service for Spartan_User_Status rows keyed by int, with lookup, listing, paging, insert, update
 * and a key-only Delete. The class writes only its constructor and ListaSelAll; BaseService, given
 * the repository, provides the rest.
 */
namespace Zalrimex.Services.Spartan_User_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_User_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_StatusService
    {
        Spartan_User_Status GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_User_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Status entity);
        int Update(Spartan_User_Status entity);
        bool Delete(int Key);
    }

    public class Spartan_User_StatusService : BaseService<Spartan_User_Status, int>, ISpartan_User_StatusService
    {
        public Spartan_User_StatusService(IRepository<Spartan_User_Status> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns a new paging model holding Pagina's rows. where and order have no defaults when
        /// this is called through the class rather than the interface.
        /// </summary>
        public Spartan_User_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_StatusPagingModel { Spartan_User_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
