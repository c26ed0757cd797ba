/*
 * Serves Spartan_BR_Condition_Operator records, keyed by short.
 * BaseService<Spartan_BR_Condition_Operator, short> implements every interface member except
 * ListaSelAll, including a second SelAll overload that takes only where and order. ListaSelAll
 * wraps Pagina's result in a Spartan_BR_Condition_OperatorPagingModel.
 */
namespace Zalrimex.Services.Spartan_BR_Condition_Operator
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Condition_Operator;
    using Zalrimex.Core.Data;

    public interface ISpartan_BR_Condition_OperatorService
    {
        Spartan_BR_Condition_Operator GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_BR_Condition_Operator> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// With two string arguments, SelAll binds here, because the other overload's first
        /// parameter is a bool. SelAll() and SelAll(true) bind the bool overload with its defaults.
        /// SelAll(where: "x") also binds the bool overload, since this one has no default for
        /// order.
        /// </summary>
        IList<Spartan_BR_Condition_Operator> SelAll(string where, string order);
        IList<Spartan_BR_Condition_Operator> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Condition_OperatorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Condition_Operator entity);
        int Update(Spartan_BR_Condition_Operator entity);
        /// <summary>
        /// The key is a short, so an int value must be cast explicitly, and values above 32767
        /// cannot be passed.
        /// </summary>
        bool Delete(short Key);
    }

    public class Spartan_BR_Condition_OperatorService : BaseService<Spartan_BR_Condition_Operator, short>, ISpartan_BR_Condition_OperatorService
    {
        public Spartan_BR_Condition_OperatorService(IRepository<Spartan_BR_Condition_Operator> repository) : base(repository)
        {
        }

        /// <summary>
        /// The four arguments pass to Pagina unchanged. A direct call must supply where and order.
        /// </summary>
        public Spartan_BR_Condition_OperatorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_BR_Condition_OperatorPagingModel { Spartan_BR_Condition_Operators = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
