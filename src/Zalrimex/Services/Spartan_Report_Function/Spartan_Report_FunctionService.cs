/*
 * Serves Spartan_Report_Function records keyed by int, with deletion. The class contributes
 * ListaSelAll, which wraps the rows Pagina returns in a Spartan_Report_FunctionPagingModel. Every
 * other interface member comes from BaseService<Spartan_Report_Function, int>.
 */
namespace Zalrimex.Services.Spartan_Report_Function
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Function;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_FunctionService
    {
        Spartan_Report_Function GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Report_Function> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Function> SelAllComplete(bool ConRelaciones = false);
        Spartan_Report_FunctionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Function entity);
        int Update(Spartan_Report_Function entity);
        /// <summary>
        /// Delete is satisfied only through inheritance, since no Delete is written in the class.
        /// Its bool result and its behaviour on a missing key are defined in BaseService.
        /// </summary>
        bool Delete(int Key);
    }

    public class Spartan_Report_FunctionService : BaseService<Spartan_Report_Function, int>, ISpartan_Report_FunctionService
    {
        public Spartan_Report_FunctionService(IRepository<Spartan_Report_Function> repository) : base(repository)
        {
        }

        public Spartan_Report_FunctionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Report_FunctionPagingModel { Spartan_Report_Functions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
