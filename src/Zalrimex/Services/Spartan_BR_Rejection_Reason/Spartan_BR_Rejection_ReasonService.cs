/*
 * Service over int-keyed Spartan_BR_Rejection_Reason records. Apart from the ListaSelAll paging
 * wrapper, its lookup, listing, counting and write operations come from BaseService, which
 * receives the injected repository. The class keeps no fields.
 */
namespace Zalrimex.Services.Spartan_BR_Rejection_Reason
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Default values for ConRelaciones, where and order apply only to calls through this interface
    /// type.
    /// </summary>
    public interface ISpartan_BR_Rejection_ReasonService
    {
        Spartan_BR_Rejection_Reason GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_Rejection_Reason> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Rejection_Reason> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Rejection_ReasonPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Rejection_Reason entity);
        int Update(Spartan_BR_Rejection_Reason entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_Rejection_ReasonService : BaseService<Spartan_BR_Rejection_Reason, int>, ISpartan_BR_Rejection_ReasonService
    {
        public Spartan_BR_Rejection_ReasonService(IRepository<Spartan_BR_Rejection_Reason> repository) : base(repository)
        {
        }

        public Spartan_BR_Rejection_ReasonPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Passes the row window, filter and order straight to Pagina. It stores the result in
            // Spartan_BR_Rejection_Reasons, the only property it sets.
            return new Spartan_BR_Rejection_ReasonPagingModel { Spartan_BR_Rejection_Reasons = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
