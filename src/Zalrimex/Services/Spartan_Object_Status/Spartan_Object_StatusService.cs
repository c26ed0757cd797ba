/*
 * Provides Spartan_Object_Status records keyed by short via ISpartan_Object_StatusService. The
 * class declares only the constructor and ListaSelAll. Every other interface member must be a
 * public member inherited from BaseService<Spartan_Object_Status, short>.
 */
namespace Zalrimex.Services.Spartan_Object_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Object_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_Object_StatusService
    {
        Spartan_Object_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Object_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Object_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_Object_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Object_Status entity);
        int Update(Spartan_Object_Status entity);
    }

    public class Spartan_Object_StatusService : BaseService<Spartan_Object_Status, short>, ISpartan_Object_StatusService
    {
        public Spartan_Object_StatusService(IRepository<Spartan_Object_Status> repository) : base(repository)
        {
        }

        public Spartan_Object_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Pagina receives the caller's arguments unchanged. Its result is stored in
            // Spartan_Object_Statuss, the only property this initializer sets.
            return new Spartan_Object_StatusPagingModel { Spartan_Object_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
