/*
 * Manages Spartan_Session_Log entries with an int key through BaseService and the injected
 * repository. The interface allows reading, inserting, updating and paging but declares no delete.
 * The class contributes only the adapter that returns a page as a Spartan_Session_LogPagingModel.
 */
namespace Zalrimex.Services.Spartan_Session_Log
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Session_Log;
    using Zalrimex.Core.Data;

    public interface ISpartan_Session_LogService
    {
        Spartan_Session_Log GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Session_Log> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Session_Log> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Where and order fall back to empty strings only when this method is called through the
        /// interface, since the implementation declares no defaults.
        /// </summary>
        Spartan_Session_LogPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Session_Log entity);
        int Update(Spartan_Session_Log entity);
    }

    public class Spartan_Session_LogService : BaseService<Spartan_Session_Log, int>, ISpartan_Session_LogService
    {
        public Spartan_Session_LogService(IRepository<Spartan_Session_Log> repository) : base(repository)
        {
        }

        public Spartan_Session_LogPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Session_LogPagingModel { Spartan_Session_Logs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
