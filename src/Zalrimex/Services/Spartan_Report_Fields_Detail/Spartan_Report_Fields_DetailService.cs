/*
 * Serves Spartan_Report_Fields_Detail records keyed by int, including deletion. Every interface
 * member except ListaSelAll is supplied by public members inherited from
 * BaseService<Spartan_Report_Fields_Detail, int>. ListaSelAll forwards its arguments to Pagina and
 * returns the rows inside a paging model.
 */
namespace Zalrimex.Services.Spartan_Report_Fields_Detail
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Fields_Detail;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_Fields_DetailService
    {
        Spartan_Report_Fields_Detail GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Report_Fields_Detail> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Fields_Detail> SelAllComplete(bool ConRelaciones = false);
        Spartan_Report_Fields_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Fields_Detail entity);
        int Update(Spartan_Report_Fields_Detail entity);
        /// <summary>
        /// The class declares no Delete, so the inherited BaseService member must provide this
        /// signature.
        /// </summary>
        bool Delete(int Key);
    }

    public class Spartan_Report_Fields_DetailService : BaseService<Spartan_Report_Fields_Detail, int>, ISpartan_Report_Fields_DetailService
    {
        public Spartan_Report_Fields_DetailService(IRepository<Spartan_Report_Fields_Detail> repository) : base(repository)
        {
        }

        public Spartan_Report_Fields_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // where and order have no defaults on the class. A direct call on
            // Spartan_Report_Fields_DetailService must pass all four arguments.
            return new Spartan_Report_Fields_DetailPagingModel { Spartan_Report_Fields_Details = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
