/*
 * Serves Spartan_BR_Action records through ISpartan_BR_ActionService.
 * BaseService<Spartan_BR_Action, int> supplies every interface member except ListaSelAll, working
 * over the repository passed to the constructor. ListaSelAll places Pagina's result in a
 * Spartan_BR_ActionPagingModel.
 */
namespace Zalrimex.Services.Spartan_BR_Action
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Action;
    using Zalrimex.Core.Data;

    public interface ISpartan_BR_ActionService
    {
        Spartan_BR_Action GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_Action> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Action> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_ActionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Action entity);
        int Update(Spartan_BR_Action entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_ActionService : BaseService<Spartan_BR_Action, int>, ISpartan_BR_ActionService
    {
        /// <summary>
        /// The repository is handed straight to the base class. No local copy is kept, so every
        /// data access goes through BaseService.
        /// </summary>
        public Spartan_BR_ActionService(IRepository<Spartan_BR_Action> repository) : base(repository)
        {
        }

        /// <summary>
        /// The page comes from the inherited Pagina with the four arguments unchanged. Only
        /// interface calls may leave out where and order.
        /// </summary>
        public Spartan_BR_ActionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_BR_ActionPagingModel { Spartan_BR_Actions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
