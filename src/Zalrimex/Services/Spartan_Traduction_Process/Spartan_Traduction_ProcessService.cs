/*
 * Serves Spartan_Traduction_Process records keyed by an int, with lookup, listing, counting,
 * insert, update, delete and paging. BaseService, given the injected repository, implements all of
 * these except paging. ListaSelAll forwards its arguments to Pagina and wraps the page in the
 * process paging model.
 */
namespace Zalrimex.Services.Spartan_Traduction_Process
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Traduction_Process;
    using Zalrimex.Core.Data;

    public interface ISpartan_Traduction_ProcessService
    {
        Spartan_Traduction_Process GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Traduction_Process> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Traduction_Process> SelAllComplete(bool ConRelaciones = false);
        Spartan_Traduction_ProcessPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Traduction_Process entity);
        int Update(Spartan_Traduction_Process entity);
        /// <summary>
        /// The int Key matches BaseService&lt;Spartan_Traduction_Process, int&gt;, so the inherited
        /// delete satisfies this member.
        /// </summary>
        bool Delete(int Key);
    }

    public class Spartan_Traduction_ProcessService : BaseService<Spartan_Traduction_Process, int>, ISpartan_Traduction_ProcessService
    {
        public Spartan_Traduction_ProcessService(IRepository<Spartan_Traduction_Process> repository) : base(repository)
        {
        }

        public Spartan_Traduction_ProcessPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Traduction_ProcessPagingModel { Spartan_Traduction_Processs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
