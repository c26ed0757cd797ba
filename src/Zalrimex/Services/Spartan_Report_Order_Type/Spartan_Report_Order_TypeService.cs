/*
 * Handles Spartan_Report_Order_Type records keyed by int, including deletion. Public members of
 * BaseService<Spartan_Report_Order_Type, int> supply GetByKey, SelAll, SelAllComplete,
 * ListaSelAllCount, Insert, Update and Delete. ListaSelAll wraps Pagina's rows in a paging model.
 */
namespace Zalrimex.Services.Spartan_Report_Order_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Order_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_Order_TypeService
    {
        /// <summary>
        /// The key is int here, while Spartan_Order_TypeService keys its records by short. Each
        /// follows the key type argument of its own base class.
        /// </summary>
        Spartan_Report_Order_Type GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Report_Order_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Order_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Report_Order_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Order_Type entity);
        int Update(Spartan_Report_Order_Type entity);
        bool Delete(int Key);
    }

    public class Spartan_Report_Order_TypeService : BaseService<Spartan_Report_Order_Type, int>, ISpartan_Report_Order_TypeService
    {
        public Spartan_Report_Order_TypeService(IRepository<Spartan_Report_Order_Type> repository) : base(repository)
        {
        }

        public Spartan_Report_Order_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Report_Order_TypePagingModel { Spartan_Report_Order_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
