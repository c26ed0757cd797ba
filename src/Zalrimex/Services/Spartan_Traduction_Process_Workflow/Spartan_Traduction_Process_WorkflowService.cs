/*
 * Manages Spartan_Traduction_Process_Workflow rows with an int key, inheriting lookup, listing,
 * counting, insert, update and delete from BaseService. Two ListaSelAll overloads return the
 * workflow paging model. One wraps a page from the inherited Pagina. The other queries the
 * repository for a single object and process pair and sets RowCount to the number of matches.
 */
namespace Zalrimex.Services.Spartan_Traduction_Process_Workflow
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Zalrimex.Core.Classes.Spartan_Traduction_Process_Workflow;
    using Zalrimex.Core.Data;

    public interface ISpartan_Traduction_Process_WorkflowService
    {
        Spartan_Traduction_Process_Workflow GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Traduction_Process_Workflow> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Traduction_Process_Workflow> SelAllComplete(bool ConRelaciones = false);
        int Insert(Spartan_Traduction_Process_Workflow entity);
        int Update(Spartan_Traduction_Process_Workflow entity);
        bool Delete(int Key);
        /// <summary>
        /// Because C# picks the overload that needs no omitted defaults, a two-int call such as
        /// ListaSelAll(40, 2) resolves here even through the interface, where the paged version has
        /// optional where and order.
        /// </summary>
        Spartan_Traduction_Process_WorkflowPagingModel ListaSelAll(int object_id, int process);
        Spartan_Traduction_Process_WorkflowPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
    }

    public class Spartan_Traduction_Process_WorkflowService : BaseService<Spartan_Traduction_Process_Workflow, int>, ISpartan_Traduction_Process_WorkflowService
    {
        public Spartan_Traduction_Process_WorkflowService(IRepository<Spartan_Traduction_Process_Workflow> repository) : base(repository)
        {
        }

        public Spartan_Traduction_Process_WorkflowPagingModel ListaSelAll(int object_id, int process)
        {
            // The values are bound to @p0 and @p1 instead of being inserted into the filter text.
            // Wrapping the result in a new List materialises it, so it can be counted and stored.
            var lista = new List<Spartan_Traduction_Process_Workflow>(repository.Select("Object_Id = @p0 AND Process = @p1", "", true, object_id, process));
            // RowCount equals the number of fetched rows: five workflow rows for Object_Id 40 and
            // Process 2 give RowCount 5.
            return new Spartan_Traduction_Process_WorkflowPagingModel { Spartan_Traduction_Process_Workflows = lista, RowCount = lista.Count };
        }

        public Spartan_Traduction_Process_WorkflowPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // In this overload only the list property is set, and RowCount keeps its initial
            // value.
            return new Spartan_Traduction_Process_WorkflowPagingModel { Spartan_Traduction_Process_Workflows = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
