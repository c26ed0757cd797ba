/*
 * Service over Spartan_BR_Status records keyed by short. GetByKey and Delete use short, the same
 * type passed to BaseService as the key. The class writes only ListaSelAll and holds no state.
 */
namespace Zalrimex.Services.Spartan_BR_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Status;
    using Zalrimex.Core.Data;

    /// <summary>
    /// The empty-string defaults for where and order exist only on this interface, not on the class
    /// method.
    /// </summary>
    public interface ISpartan_BR_StatusService
    {
        Spartan_BR_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_BR_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Status entity);
        int Update(Spartan_BR_Status entity);
        bool Delete(short Key);
    }

    public class Spartan_BR_StatusService : BaseService<Spartan_BR_Status, short>, ISpartan_BR_StatusService
    {
        public Spartan_BR_StatusService(IRepository<Spartan_BR_Status> repository) : base(repository)
        {
        }

        public Spartan_BR_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Sets just Spartan_BR_Statuss on a new model, from Pagina.
            return new Spartan_BR_StatusPagingModel { Spartan_BR_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
