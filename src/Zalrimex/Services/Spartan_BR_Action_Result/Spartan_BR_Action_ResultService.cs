/*
 * Serves Spartan_BR_Action_Result records, keyed by short. BaseService<Spartan_BR_Action_Result,
 * short> provides key lookup, lists, a count, insert, update and delete over the injected
 * repository. The class adds only ListaSelAll, which places the inherited page in a
 * Spartan_BR_Action_ResultPagingModel.
 */
namespace Zalrimex.Services.Spartan_BR_Action_Result
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Action_Result;
    using Zalrimex.Core.Data;

    public interface ISpartan_BR_Action_ResultService
    {
        /// <summary>
        /// Keys are shorts, so a value such as 40000 cannot be looked up. Casting it from int would
        /// not keep its value.
        /// </summary>
        Spartan_BR_Action_Result GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_BR_Action_Result> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Action_Result> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Action_ResultPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Action_Result entity);
        int Update(Spartan_BR_Action_Result entity);
        bool Delete(short Key);
    }

    /// <summary>
    /// The short type argument must match the short keys in the interface, because GetByKey and
    /// Delete come from the base class.
    /// </summary>
    public class Spartan_BR_Action_ResultService : BaseService<Spartan_BR_Action_Result, short>, ISpartan_BR_Action_ResultService
    {
        public Spartan_BR_Action_ResultService(IRepository<Spartan_BR_Action_Result> repository) : base(repository)
        {
        }

        /// <summary>
        /// The paging values are forwarded unchanged to Pagina. A direct call must also supply
        /// where and order.
        /// </summary>
        public Spartan_BR_Action_ResultPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_BR_Action_ResultPagingModel { Spartan_BR_Action_Results = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
