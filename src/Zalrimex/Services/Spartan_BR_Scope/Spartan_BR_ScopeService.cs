/*
 * Service over Spartan_BR_Scope records keyed by short. The short used in GetByKey and Delete
 * matches BaseService's key type argument. Only ListaSelAll is written here; inherited members
 * satisfy the rest.
 */
namespace Zalrimex.Services.Spartan_BR_Scope
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Scope;
    using Zalrimex.Core.Data;

    /// <summary>
    /// where and order default to empty strings only when called through this interface.
    /// </summary>
    public interface ISpartan_BR_ScopeService
    {
        Spartan_BR_Scope GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_BR_Scope> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Scope> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_ScopePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Scope entity);
        int Update(Spartan_BR_Scope entity);
        bool Delete(short Key);
    }

    public class Spartan_BR_ScopeService : BaseService<Spartan_BR_Scope, short>, ISpartan_BR_ScopeService
    {
        public Spartan_BR_ScopeService(IRepository<Spartan_BR_Scope> repository) : base(repository)
        {
        }

        public Spartan_BR_ScopePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // A new model holding just Pagina's result in Spartan_BR_Scopes.
            return new Spartan_BR_ScopePagingModel { Spartan_BR_Scopes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
