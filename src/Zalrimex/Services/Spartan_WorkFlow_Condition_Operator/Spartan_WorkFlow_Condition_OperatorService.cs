/*
 * Service for Spartan_WorkFlow_Condition_Operator rows keyed by int, with lookup, listing, paging,
 * insert, update and a key-only Delete. The condition service beside it uses a short key, but this
 * one uses int keys throughout. The constructor forwards the repository to BaseService, and only
 * ListaSelAll is written here; all other interface members are inherited.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Condition_Operator
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Condition_Operator;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_Condition_OperatorService
    {
        Spartan_WorkFlow_Condition_Operator GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Condition_Operator> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Condition_Operator> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_Condition_OperatorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Condition_Operator entity);
        int Update(Spartan_WorkFlow_Condition_Operator entity);
        bool Delete(int Key);
    }

    public class Spartan_WorkFlow_Condition_OperatorService : BaseService<Spartan_WorkFlow_Condition_Operator, int>, ISpartan_WorkFlow_Condition_OperatorService
    {
        public Spartan_WorkFlow_Condition_OperatorService(IRepository<Spartan_WorkFlow_Condition_Operator> repository) : base(repository)
        {
        }

        /// <summary>
        /// This signature has no defaults; the interface's empty-string defaults for where and
        /// order apply only when calling through ISpartan_WorkFlow_Condition_OperatorService.
        /// </summary>
        public Spartan_WorkFlow_Condition_OperatorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_Condition_OperatorPagingModel { Spartan_WorkFlow_Condition_Operators = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
