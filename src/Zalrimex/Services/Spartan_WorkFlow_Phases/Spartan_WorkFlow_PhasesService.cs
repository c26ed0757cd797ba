/*
 * Service for Spartan_WorkFlow_Phases keyed by int rather than short, so GetByKey and Delete
 * accept the full int range. BaseService supplies the CRUD and listing members, and this class
 * adds ListaSelAll.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Phases
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Phases;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_PhasesService
    {
        Spartan_WorkFlow_Phases GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Phases> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Phases> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_PhasesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Phases entity);
        int Update(Spartan_WorkFlow_Phases entity);
        bool Delete(int Key);
    }

    public class Spartan_WorkFlow_PhasesService : BaseService<Spartan_WorkFlow_Phases, int>, ISpartan_WorkFlow_PhasesService
    {
        public Spartan_WorkFlow_PhasesService(IRepository<Spartan_WorkFlow_Phases> repository) : base(repository)
        {
        }

        /// <summary>
        /// Forwards all four arguments to Pagina in the same order and wraps the returned rows.
        /// Here where and order have no defaults, although the interface declares empty-string
        /// defaults for them.
        /// </summary>
        public Spartan_WorkFlow_PhasesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_PhasesPagingModel { Spartan_WorkFlow_Phasess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
