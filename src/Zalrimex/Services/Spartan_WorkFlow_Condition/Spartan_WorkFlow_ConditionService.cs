/*
 * Service for Spartan_WorkFlow_Condition rows whose key is a short, so both GetByKey and Delete
 * take a short. Beyond ListaSelAll, the interface is met by
 * BaseService<Spartan_WorkFlow_Condition, short> over the injected repository. A key such as 40000
 * is outside the short range and needs an explicit cast before it can reach these methods.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Condition
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Condition;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_ConditionService
    {
        Spartan_WorkFlow_Condition GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Condition> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Condition> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_ConditionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Condition entity);
        int Update(Spartan_WorkFlow_Condition entity);
        bool Delete(short Key);
    }

    public class Spartan_WorkFlow_ConditionService : BaseService<Spartan_WorkFlow_Condition, short>, ISpartan_WorkFlow_ConditionService
    {
        public Spartan_WorkFlow_ConditionService(IRepository<Spartan_WorkFlow_Condition> repository) : base(repository)
        {
        }

        /// <summary>
        /// startRowIndex and maximumRows remain int even though the key is short.
        /// </summary>
        public Spartan_WorkFlow_ConditionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_ConditionPagingModel { Spartan_WorkFlow_Conditions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
