/*
 * Wraps Spartan_BR_Modifications_Log records, keyed by int, in a service whose lookup, listing,
 * count, insert, update and delete members come from BaseService. The class itself adds only
 * ListaSelAll and keeps no fields.
 */
namespace Zalrimex.Services.Spartan_BR_Modifications_Log
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Modifications_Log;
    using Zalrimex.Core.Data;

    /// <summary>
    /// where and order default to empty strings only for calls made through this interface. C#
    /// reads default arguments from the type declared at the call site.
    /// </summary>
    public interface ISpartan_BR_Modifications_LogService
    {
        Spartan_BR_Modifications_Log GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_Modifications_Log> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Modifications_Log> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Modifications_LogPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Modifications_Log entity);
        int Update(Spartan_BR_Modifications_Log entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_Modifications_LogService : BaseService<Spartan_BR_Modifications_Log, int>, ISpartan_BR_Modifications_LogService
    {
        public Spartan_BR_Modifications_LogService(IRepository<Spartan_BR_Modifications_Log> repository) : base(repository)
        {
        }

        public Spartan_BR_Modifications_LogPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Passes the four arguments to Pagina unchanged and sets only
            // Spartan_BR_Modifications_Logs on the model it returns.
            return new Spartan_BR_Modifications_LogPagingModel { Spartan_BR_Modifications_Logs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
