/*
 * Serves Spartan_Module records keyed by short; the interface offers reads, a count, Insert and
 * Update but no Delete. Only ListaSelAll is written here, passing its arguments to Pagina; the
 * rest comes from BaseService.
 */
namespace Zalrimex.Services.Spartan_Module
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Module;
    using Zalrimex.Core.Data;

    public interface ISpartan_ModuleService
    {
        Spartan_Module GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Module> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Module> SelAllComplete(bool ConRelaciones = false);
        Spartan_ModulePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Module entity);
        int Update(Spartan_Module entity);
    }

    public class Spartan_ModuleService : BaseService<Spartan_Module, short>, ISpartan_ModuleService
    {
        public Spartan_ModuleService(IRepository<Spartan_Module> repository) : base(repository)
        {
        }

        /// <summary>
        /// Calls on the concrete type must give all four arguments, since this declaration has no
        /// defaults.
        /// </summary>
        public Spartan_ModulePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_ModulePagingModel { Spartan_Modules = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
