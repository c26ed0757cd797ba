/*
 * Wraps Spartan_Method_Type records keyed by short; the interface has reads, a count, Insert and
 * Update, all inherited from BaseService except ListaSelAll. ListaSelAll wraps Pagina's list in a
 * new Spartan_Method_TypePagingModel.
 */
namespace Zalrimex.Services.Spartan_Method_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Method_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Method_TypeService
    {
        Spartan_Method_Type GetByKey(short Key, bool ConRelaciones = false);
        /// <summary>
        /// With no arguments, SelAll receives ConRelaciones false and "" for where and order.
        /// </summary>
        IList<Spartan_Method_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Method_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Method_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Method_Type entity);
        int Update(Spartan_Method_Type entity);
    }

    public class Spartan_Method_TypeService : BaseService<Spartan_Method_Type, short>, ISpartan_Method_TypeService
    {
        public Spartan_Method_TypeService(IRepository<Spartan_Method_Type> repository) : base(repository)
        {
        }

        /// <summary>
        /// Each call returns a new model, with only Spartan_Method_Types set.
        /// </summary>
        public Spartan_Method_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Method_TypePagingModel { Spartan_Method_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
