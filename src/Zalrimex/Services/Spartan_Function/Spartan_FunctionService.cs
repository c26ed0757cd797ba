/*
 * Serves Spartan_Function records keyed by short. The interface stops at Update, so callers
 * holding ISpartan_FunctionService can read, count, insert and update but not delete; members
 * other than ListaSelAll come from BaseService.
 */
namespace Zalrimex.Services.Spartan_Function
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Function;
    using Zalrimex.Core.Data;

    public interface ISpartan_FunctionService
    {
        Spartan_Function GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Function> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Function> SelAllComplete(bool ConRelaciones = false);
        Spartan_FunctionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Function entity);
        int Update(Spartan_Function entity);
    }

    public class Spartan_FunctionService : BaseService<Spartan_Function, short>, ISpartan_FunctionService
    {
        public Spartan_FunctionService(IRepository<Spartan_Function> repository) : base(repository)
        {
        }

        /// <summary>
        /// Arguments pass through unchecked, and whatever Pagina returns, null included, becomes
        /// the Spartan_Functions value of a new model built on each call.
        /// </summary>
        public Spartan_FunctionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_FunctionPagingModel { Spartan_Functions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
