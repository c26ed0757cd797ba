/*
 * Handles Spartan_Report_Filter records keyed by int. Lookup, listing, counting, insert, update
 * and delete are inherited from BaseService<Spartan_Report_Filter, int>. ListaSelAll adds paging
 * by placing Pagina's rows into a Spartan_Report_FilterPagingModel.
 */
namespace Zalrimex.Services.Spartan_Report_Filter
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Filter;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_FilterService
    {
        Spartan_Report_Filter GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Report_Filter> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Filter> SelAllComplete(bool ConRelaciones = false);
        Spartan_Report_FilterPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Filter entity);
        int Update(Spartan_Report_Filter entity);
        /// <summary>
        /// Delete has no body in this class. It is satisfied by a public Delete(int) returning bool
        /// on BaseService.
        /// </summary>
        bool Delete(int Key);
    }

    public class Spartan_Report_FilterService : BaseService<Spartan_Report_Filter, int>, ISpartan_Report_FilterService
    {
        public Spartan_Report_FilterService(IRepository<Spartan_Report_Filter> repository) : base(repository)
        {
        }

        public Spartan_Report_FilterPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Report_FilterPagingModel { Spartan_Report_Filters = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
