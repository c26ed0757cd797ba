/*
 * Service over Spartan_BR_Operation_Restrictions_Detail records keyed by int. It offers lookup,
 * listing with optional filter and order, paging, counting and the three write operations. Only
 * ListaSelAll is declared in the class; the others reach callers through members inherited from
 * BaseService, which receives the injected repository.
 */
namespace Zalrimex.Services.Spartan_BR_Operation_Restrictions_Detail
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Operation_Restrictions_Detail;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Defaults on SelAll and ListaSelAll apply only when the call goes through this interface
    /// type. SelAllComplete accepts no filter or order, only the ConRelaciones flag.
    /// </summary>
    public interface ISpartan_BR_Operation_Restrictions_DetailService
    {
        Spartan_BR_Operation_Restrictions_Detail GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_Operation_Restrictions_Detail> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Operation_Restrictions_Detail> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Operation_Restrictions_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Operation_Restrictions_Detail entity);
        int Update(Spartan_BR_Operation_Restrictions_Detail entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_Operation_Restrictions_DetailService : BaseService<Spartan_BR_Operation_Restrictions_Detail, int>, ISpartan_BR_Operation_Restrictions_DetailService
    {
        public Spartan_BR_Operation_Restrictions_DetailService(IRepository<Spartan_BR_Operation_Restrictions_Detail> repository) : base(repository)
        {
        }

        /// <summary>
        /// Forwards start row, row count, filter and order to Pagina as given. It sets the model's
        /// Spartan_BR_Operation_Restrictions_Details list and nothing else.
        /// </summary>
        public Spartan_BR_Operation_Restrictions_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_BR_Operation_Restrictions_DetailPagingModel { Spartan_BR_Operation_Restrictions_Details = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
