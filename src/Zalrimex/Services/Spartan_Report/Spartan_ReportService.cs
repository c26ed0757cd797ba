/*
 * Serves Spartan_Report records keyed by int. Unlike the module and object services, its interface
 * also declares Delete. The class supplies only ListaSelAll, which wraps Pagina's rows in a paging
 * model. Every other member, Delete included, comes from BaseService<Spartan_Report, int>.
 */
namespace Zalrimex.Services.Spartan_Report
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report;
    using Zalrimex.Core.Data;

    public interface ISpartan_ReportService
    {
        Spartan_Report GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Report> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report> SelAllComplete(bool ConRelaciones = false);
        Spartan_ReportPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report entity);
        int Update(Spartan_Report entity);
        /// <summary>
        /// The class body has no Delete. BaseService&lt;Spartan_Report, int&gt; must therefore
        /// expose a public Delete(int) returning bool for this interface to be satisfied.
        /// </summary>
        bool Delete(int Key);
    }

    public class Spartan_ReportService : BaseService<Spartan_Report, int>, ISpartan_ReportService
    {
        public Spartan_ReportService(IRepository<Spartan_Report> repository) : base(repository)
        {
        }

        public Spartan_ReportPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_ReportPagingModel { Spartan_Reports = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
