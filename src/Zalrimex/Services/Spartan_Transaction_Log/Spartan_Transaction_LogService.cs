/*
 * Provides lookup, listing, counting, insert, update and paging for Spartan_Transaction_Log
 * entries keyed by an int. BaseService, constructed with the injected repository, implements
 * everything except paging. The interface declares no delete, so interface users cannot remove log
 * entries.
 */
namespace Zalrimex.Services.Spartan_Transaction_Log
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Transaction_Log;
    using Zalrimex.Core.Data;

    public interface ISpartan_Transaction_LogService
    {
        Spartan_Transaction_Log GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Transaction_Log> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Transaction_Log> SelAllComplete(bool ConRelaciones = false);
        Spartan_Transaction_LogPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Transaction_Log entity);
        int Update(Spartan_Transaction_Log entity);
    }

    public class Spartan_Transaction_LogService : BaseService<Spartan_Transaction_Log, int>, ISpartan_Transaction_LogService
    {
        public Spartan_Transaction_LogService(IRepository<Spartan_Transaction_Log> repository) : base(repository)
        {
        }

        /// <summary>
        /// All four arguments go unchanged to the inherited Pagina. The class signature has no
        /// defaults, unlike the interface signature.
        /// </summary>
        public Spartan_Transaction_LogPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Transaction_LogPagingModel { Spartan_Transaction_Logs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
