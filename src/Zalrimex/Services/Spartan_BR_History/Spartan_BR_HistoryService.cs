/*
 * Gives callers a service over Spartan_BR_History records keyed by int: key lookup, filtered and
 * ordered listing, paging, counting, insert, update and delete. Only the paging wrapper is written
 * here. The class holds no state, so every other interface member has to be met by a public member
 * it inherits from BaseService.
 */
namespace Zalrimex.Services.Spartan_BR_History
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_History;
    using Zalrimex.Core.Data;

    public interface ISpartan_BR_HistoryService
    {
        Spartan_BR_History GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_History> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_History> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_HistoryPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_History entity);
        int Update(Spartan_BR_History entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_HistoryService : BaseService<Spartan_BR_History, int>, ISpartan_BR_HistoryService
    {
        public Spartan_BR_HistoryService(IRepository<Spartan_BR_History> repository) : base(repository)
        {
        }

        public Spartan_BR_HistoryPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Pagina's result for the given start row, row count, filter and order fills the
            // Spartan_BR_Historys list; no other property of the new model is set here.
            return new Spartan_BR_HistoryPagingModel { Spartan_BR_Historys = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
