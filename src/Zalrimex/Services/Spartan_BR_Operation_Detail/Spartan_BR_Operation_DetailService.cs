/*
 * Exposes int-keyed Spartan_BR_Operation_Detail records through one interface. The class hands its
 * injected repository to BaseService and adds only the paging wrapper, so every other interface
 * member must be a public inherited one.
 */
namespace Zalrimex.Services.Spartan_BR_Operation_Detail
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Operation_Detail;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Unlike the listing members, ListaSelAllCount gives its where argument no default, so a
    /// caller must always pass a filter string to it.
    /// </summary>
    public interface ISpartan_BR_Operation_DetailService
    {
        Spartan_BR_Operation_Detail GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_Operation_Detail> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Operation_Detail> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Operation_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Operation_Detail entity);
        int Update(Spartan_BR_Operation_Detail entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_Operation_DetailService : BaseService<Spartan_BR_Operation_Detail, int>, ISpartan_BR_Operation_DetailService
    {
        public Spartan_BR_Operation_DetailService(IRepository<Spartan_BR_Operation_Detail> repository) : base(repository)
        {
        }

        public Spartan_BR_Operation_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Builds a fresh model on each call and fills only Spartan_BR_Operation_Details, using
            // Pagina's result.
            return new Spartan_BR_Operation_DetailPagingModel { Spartan_BR_Operation_Details = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
