/*
 * Handles Spartan_Traduction_Detail records keyed by an int, covering lookup, listing, counting,
 * insert, update, delete and paging. Data access is inherited from BaseService over the repository
 * it receives. The local code only packages a page into Spartan_Traduction_DetailPagingModel.
 */
namespace Zalrimex.Services.Spartan_Traduction_Detail
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Traduction_Detail;
    using Zalrimex.Core.Data;

    public interface ISpartan_Traduction_DetailService
    {
        Spartan_Traduction_Detail GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Traduction_Detail> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Traduction_Detail> SelAllComplete(bool ConRelaciones = false);
        Spartan_Traduction_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Traduction_Detail entity);
        int Update(Spartan_Traduction_Detail entity);
        bool Delete(int Key);
    }

    public class Spartan_Traduction_DetailService : BaseService<Spartan_Traduction_Detail, int>, ISpartan_Traduction_DetailService
    {
        public Spartan_Traduction_DetailService(IRepository<Spartan_Traduction_Detail> repository) : base(repository)
        {
        }

        /// <summary>
        /// The four arguments pass directly to the inherited Pagina, and only the list property of
        /// the result is set.
        /// </summary>
        public Spartan_Traduction_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Traduction_DetailPagingModel { Spartan_Traduction_Details = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
