/*
 * Service pair for Spartan_WorkFlow_Phase_Status, keyed by short. The inherited BaseService
 * provides every interface member except ListaSelAll, which this class supplies as a thin wrapper.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Phase_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Phase_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_Phase_StatusService
    {
        Spartan_WorkFlow_Phase_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Phase_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Phase_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_Phase_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Phase_Status entity);
        int Update(Spartan_WorkFlow_Phase_Status entity);
        bool Delete(short Key);
    }

    public class Spartan_WorkFlow_Phase_StatusService : BaseService<Spartan_WorkFlow_Phase_Status, short>, ISpartan_WorkFlow_Phase_StatusService
    {
        public Spartan_WorkFlow_Phase_StatusService(IRepository<Spartan_WorkFlow_Phase_Status> repository) : base(repository)
        {
        }

        /// <summary>
        /// Only the Spartan_WorkFlow_Phase_Statuss list is set on the returned model. startRowIndex
        /// and maximumRows pass through unchanged, so how they are read and checked rests with
        /// Pagina, and a new model is built on every call.
        /// </summary>
        public Spartan_WorkFlow_Phase_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_Phase_StatusPagingModel { Spartan_WorkFlow_Phase_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
