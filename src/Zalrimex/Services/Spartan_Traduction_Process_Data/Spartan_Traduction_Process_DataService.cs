/*
 * Handles Spartan_Traduction_Process_Data rows keyed by an int, relying on BaseService for lookup,
 * listing, counting and persistence. Besides the usual paged listing, a second ListaSelAll
 * overload fetches every row for one object and process pair straight from the repository and
 * reports how many rows came back.
 */
namespace Zalrimex.Services.Spartan_Traduction_Process_Data
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Zalrimex.Core.Classes.Spartan_Traduction_Process_Data;
    using Zalrimex.Core.Data;

    public interface ISpartan_Traduction_Process_DataService
    {
        Spartan_Traduction_Process_Data GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Traduction_Process_Data> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Traduction_Process_Data> SelAllComplete(bool ConRelaciones = false);
        int Insert(Spartan_Traduction_Process_Data entity);
        int Update(Spartan_Traduction_Process_Data entity);
        bool Delete(int Key);
        /// <summary>
        /// A call with two ints, such as ListaSelAll(12, 3), binds to this overload rather than to
        /// the paged one, because C# prefers the candidate that omits no optional parameters.
        /// </summary>
        Spartan_Traduction_Process_DataPagingModel ListaSelAll(int object_id, int process);
        Spartan_Traduction_Process_DataPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
    }

    public class Spartan_Traduction_Process_DataService : BaseService<Spartan_Traduction_Process_Data, int>, ISpartan_Traduction_Process_DataService
    {
        public Spartan_Traduction_Process_DataService(IRepository<Spartan_Traduction_Process_Data> repository) : base(repository)
        {
        }

        public Spartan_Traduction_Process_DataPagingModel ListaSelAll(int object_id, int process)
        {
            // The filter text is fixed and both values travel as the parameters @p0 and @p1, so
            // object_id 12 and process 3 select only rows where Object_Id is 12 and Process is 3.
            var lista = new List<Spartan_Traduction_Process_Data>(repository.Select("Object_Id = @p0 AND Process = @p1", "", true, object_id, process));
            // Copying the rows into a List gives an exact count: three matching rows yield a
            // RowCount of 3.
            return new Spartan_Traduction_Process_DataPagingModel { Spartan_Traduction_Process_Datas = lista, RowCount = lista.Count };
        }

        public Spartan_Traduction_Process_DataPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // RowCount is not assigned in this overload; only the page itself is stored.
            return new Spartan_Traduction_Process_DataPagingModel { Spartan_Traduction_Process_Datas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
