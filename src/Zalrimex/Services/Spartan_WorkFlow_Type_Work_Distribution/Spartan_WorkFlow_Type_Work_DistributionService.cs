/*
 * Read and write access to Spartan_WorkFlow_Type_Work_Distribution with a short key. The interface
 * lists the operations, and BaseService implements all of them except ListaSelAll, which the class
 * adds by wrapping Pagina.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Type_Work_Distribution
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Type_Work_Distribution;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_Type_Work_DistributionService
    {
        Spartan_WorkFlow_Type_Work_Distribution GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Type_Work_Distribution> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Type_Work_Distribution> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_Type_Work_DistributionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Takes only a where argument, with no default, so a caller must pass the filter even when
        /// it pages with the empty default.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Type_Work_Distribution entity);
        int Update(Spartan_WorkFlow_Type_Work_Distribution entity);
        bool Delete(short Key);
    }

    public class Spartan_WorkFlow_Type_Work_DistributionService : BaseService<Spartan_WorkFlow_Type_Work_Distribution, short>, ISpartan_WorkFlow_Type_Work_DistributionService
    {
        public Spartan_WorkFlow_Type_Work_DistributionService(IRepository<Spartan_WorkFlow_Type_Work_Distribution> repository) : base(repository)
        {
        }

        /// <summary>
        /// The page arguments go to Pagina untouched, so any bounds handling for startRowIndex and
        /// maximumRows happens there.
        /// </summary>
        public Spartan_WorkFlow_Type_Work_DistributionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_Type_Work_DistributionPagingModel { Spartan_WorkFlow_Type_Work_Distributions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
