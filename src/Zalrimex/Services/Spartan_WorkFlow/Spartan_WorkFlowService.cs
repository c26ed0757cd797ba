/*
 * Service for Spartan_WorkFlow rows keyed by int, exposing reads, paging, insert, update and a
 * key-only Delete. Apart from ListaSelAll and the constructor, every interface member is inherited
 * from BaseService<Spartan_WorkFlow, int>. ConRelaciones defaults to false for the lookup and list
 * methods.
 */
namespace Zalrimex.Services.Spartan_WorkFlow
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlowService
    {
        Spartan_WorkFlow GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlowPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow entity);
        int Update(Spartan_WorkFlow entity);
        bool Delete(int Key);
    }

    public class Spartan_WorkFlowService : BaseService<Spartan_WorkFlow, int>, ISpartan_WorkFlowService
    {
        public Spartan_WorkFlowService(IRepository<Spartan_WorkFlow> repository) : base(repository)
        {
        }

        /// <summary>
        /// Pagina does the selection; this method only wraps its result in a fresh
        /// Spartan_WorkFlowPagingModel.
        /// </summary>
        public Spartan_WorkFlowPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlowPagingModel { Spartan_WorkFlows = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
