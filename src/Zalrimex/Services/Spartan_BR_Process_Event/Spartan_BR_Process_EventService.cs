/*
 * Service over Spartan_BR_Process_Event records keyed by short. GetByKey and Delete take short,
 * matching the short given to BaseService as its key type. ListaSelAll is the only member written
 * here; the rest of the interface is met by inherited public members.
 */
namespace Zalrimex.Services.Spartan_BR_Process_Event
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Process_Event;
    using Zalrimex.Core.Data;

    /// <summary>
    /// where and order may be left out only when calling through this interface, because default
    /// arguments are bound from the declared type of the call.
    /// </summary>
    public interface ISpartan_BR_Process_EventService
    {
        Spartan_BR_Process_Event GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_BR_Process_Event> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Process_Event> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Process_EventPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Process_Event entity);
        int Update(Spartan_BR_Process_Event entity);
        bool Delete(short Key);
    }

    public class Spartan_BR_Process_EventService : BaseService<Spartan_BR_Process_Event, short>, ISpartan_BR_Process_EventService
    {
        public Spartan_BR_Process_EventService(IRepository<Spartan_BR_Process_Event> repository) : base(repository)
        {
        }

        public Spartan_BR_Process_EventPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Fills just Spartan_BR_Process_Events on a new model, from Pagina.
            return new Spartan_BR_Process_EventPagingModel { Spartan_BR_Process_Events = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
