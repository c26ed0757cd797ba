/*
 * Exposes data access for Spartan_WorkFlow_Operator records keyed by short. The interface's
 * lookup, list, count, insert, update and delete members are all supplied by the inherited
 * BaseService, so the class itself adds only the paging wrapper.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Operator
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Operator;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_OperatorService
    {
        Spartan_WorkFlow_Operator GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Operator> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Operator> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_OperatorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Operator entity);
        int Update(Spartan_WorkFlow_Operator entity);
        bool Delete(short Key);
    }

    public class Spartan_WorkFlow_OperatorService : BaseService<Spartan_WorkFlow_Operator, short>, ISpartan_WorkFlow_OperatorService
    {
        public Spartan_WorkFlow_OperatorService(IRepository<Spartan_WorkFlow_Operator> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps the rows from the inherited Pagina call in a new paging model. Unlike the
        /// interface, this signature has no defaults, so a caller typed as the class must pass
        /// where and order.
        /// </summary>
        public Spartan_WorkFlow_OperatorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_OperatorPagingModel { Spartan_WorkFlow_Operators = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
