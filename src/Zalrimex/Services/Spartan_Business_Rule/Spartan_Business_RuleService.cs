/*
 * Service over Spartan_Business_Rule records keyed by int. Apart from the paging wrapper, all its
 * lookup, listing, counting and write members are inherited from BaseService. The class adds no
 * fields; its constructor just forwards the repository.
 */
namespace Zalrimex.Services.Spartan_Business_Rule
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Business_Rule;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Optional where and order apply only when calling through this interface type.
    /// </summary>
    public interface ISpartan_Business_RuleService
    {
        Spartan_Business_Rule GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Business_Rule> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Business_Rule> SelAllComplete(bool ConRelaciones = false);
        Spartan_Business_RulePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Business_Rule entity);
        int Update(Spartan_Business_Rule entity);
        bool Delete(int Key);
    }

    public class Spartan_Business_RuleService : BaseService<Spartan_Business_Rule, int>, ISpartan_Business_RuleService
    {
        public Spartan_Business_RuleService(IRepository<Spartan_Business_Rule> repository) : base(repository)
        {
        }

        public Spartan_Business_RulePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The concrete method needs all four arguments. Only Spartan_Business_Rules is filled,
            // from Pagina.
            return new Spartan_Business_RulePagingModel { Spartan_Business_Rules = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
