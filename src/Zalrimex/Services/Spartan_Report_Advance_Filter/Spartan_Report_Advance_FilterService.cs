/*
 * Handles Spartan_Report_Advance_Filter records keyed by int, including deletion. Lookup, listing,
 * counting, insert, update and delete are inherited from
 * BaseService<Spartan_Report_Advance_Filter, int>. The class itself only adds ListaSelAll, which
 * wraps the page from Pagina in a Spartan_Report_Advance_FilterPagingModel.
 */
namespace Zalrimex.Services.Spartan_Report_Advance_Filter
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Advance_Filter;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_Advance_FilterService
    {
        Spartan_Report_Advance_Filter GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Report_Advance_Filter> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Advance_Filter> SelAllComplete(bool ConRelaciones = false);
        Spartan_Report_Advance_FilterPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Advance_Filter entity);
        int Update(Spartan_Report_Advance_Filter entity);
        /// <summary>
        /// Delete is met by an inherited public member. What its bool result signals is defined in
        /// BaseService.
        /// </summary>
        bool Delete(int Key);
    }

    public class Spartan_Report_Advance_FilterService : BaseService<Spartan_Report_Advance_Filter, int>, ISpartan_Report_Advance_FilterService
    {
        public Spartan_Report_Advance_FilterService(IRepository<Spartan_Report_Advance_Filter> repository) : base(repository)
        {
        }

        public Spartan_Report_Advance_FilterPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The four arguments reach Pagina unchanged. Only the Spartan_Report_Advance_Filters
            // property of the model is assigned here.
            return new Spartan_Report_Advance_FilterPagingModel { Spartan_Report_Advance_Filters = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
