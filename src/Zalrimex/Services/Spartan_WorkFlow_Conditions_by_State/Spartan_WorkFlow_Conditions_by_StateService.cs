/*
 * Service for Spartan_WorkFlow_Conditions_by_State rows keyed by int, offering lookup, listing,
 * paging, insert, update and a key-only Delete. The class is a thin layer: it passes the
 * repository to BaseService and defines only ListaSelAll, which returns one page. The count for a
 * filter comes separately from ListaSelAllCount, which accepts where but no order.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Conditions_by_State
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Conditions_by_State;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_Conditions_by_StateService
    {
        Spartan_WorkFlow_Conditions_by_State GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Conditions_by_State> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Conditions_by_State> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_Conditions_by_StatePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Conditions_by_State entity);
        int Update(Spartan_WorkFlow_Conditions_by_State entity);
        bool Delete(int Key);
    }

    public class Spartan_WorkFlow_Conditions_by_StateService : BaseService<Spartan_WorkFlow_Conditions_by_State, int>, ISpartan_WorkFlow_Conditions_by_StateService
    {
        public Spartan_WorkFlow_Conditions_by_StateService(IRepository<Spartan_WorkFlow_Conditions_by_State> repository) : base(repository)
        {
        }

        /// <summary>
        /// Each call creates a new model whose list is exactly what Pagina returned for the four
        /// arguments.
        /// </summary>
        public Spartan_WorkFlow_Conditions_by_StatePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_Conditions_by_StatePagingModel { Spartan_WorkFlow_Conditions_by_States = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
