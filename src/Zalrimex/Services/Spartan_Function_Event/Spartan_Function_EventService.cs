/*
 * Exposes Spartan_Function_Event records keyed by short, through an interface without Delete.
 * Apart from ListaSelAll, which forwards to Pagina and returns a
 * Spartan_Function_EventPagingModel, each interface member is inherited from BaseService.
 */
namespace Zalrimex.Services.Spartan_Function_Event
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Function_Event;
    using Zalrimex.Core.Data;

    public interface ISpartan_Function_EventService
    {
        Spartan_Function_Event GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Function_Event> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Function_Event> SelAllComplete(bool ConRelaciones = false);
        Spartan_Function_EventPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// where has no default here, unlike in ListaSelAll, so callers must always pass it.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Spartan_Function_Event entity);
        int Update(Spartan_Function_Event entity);
    }

    public class Spartan_Function_EventService : BaseService<Spartan_Function_Event, short>, ISpartan_Function_EventService
    {
        public Spartan_Function_EventService(IRepository<Spartan_Function_Event> repository) : base(repository)
        {
        }

        /// <summary>
        /// No defaults on this declaration, so calls on the concrete type must give all four
        /// arguments.
        /// </summary>
        public Spartan_Function_EventPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Function_EventPagingModel { Spartan_Function_Events = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
