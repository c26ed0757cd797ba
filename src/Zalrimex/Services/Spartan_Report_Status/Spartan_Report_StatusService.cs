/*
 * Offers read, write, delete and paging operations for Spartan_Report_Status records keyed by a
 * short. BaseService, built from the injected repository, supplies every operation except
 * ListaSelAll, which wraps the inherited Pagina output in the status paging model.
 */
namespace Zalrimex.Services.Spartan_Report_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_StatusService
    {
        /// <summary>
        /// The Key is a short here, matching BaseService&lt;Spartan_Report_Status, short&gt;. An
        /// int argument needs an explicit cast.
        /// </summary>
        Spartan_Report_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Report_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_Report_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Status entity);
        int Update(Spartan_Report_Status entity);
        bool Delete(short Key);
    }

    public class Spartan_Report_StatusService : BaseService<Spartan_Report_Status, short>, ISpartan_Report_StatusService
    {
        public Spartan_Report_StatusService(IRepository<Spartan_Report_Status> repository) : base(repository)
        {
        }

        public Spartan_Report_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Report_StatusPagingModel { Spartan_Report_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
