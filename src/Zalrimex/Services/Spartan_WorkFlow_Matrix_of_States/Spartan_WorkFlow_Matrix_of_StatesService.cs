/*
 * Service for Spartan_WorkFlow_Matrix_of_States rows keyed by int, offering lookup, listing,
 * paging, insert, update and a key-only Delete. The constructor hands the repository to
 * BaseService, which supplies every interface member except ListaSelAll. That method pairs with
 * ListaSelAllCount: one returns the rows of a page, and the other a count for a where filter.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Matrix_of_States
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Matrix_of_States;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_Matrix_of_StatesService
    {
        Spartan_WorkFlow_Matrix_of_States GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Matrix_of_States> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Matrix_of_States> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_Matrix_of_StatesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Matrix_of_States entity);
        int Update(Spartan_WorkFlow_Matrix_of_States entity);
        bool Delete(int Key);
    }

    public class Spartan_WorkFlow_Matrix_of_StatesService : BaseService<Spartan_WorkFlow_Matrix_of_States, int>, ISpartan_WorkFlow_Matrix_of_StatesService
    {
        public Spartan_WorkFlow_Matrix_of_StatesService(IRepository<Spartan_WorkFlow_Matrix_of_States> repository) : base(repository)
        {
        }

        /// <summary>
        /// Only the list property of the new paging model is set, and it comes from Pagina.
        /// </summary>
        public Spartan_WorkFlow_Matrix_of_StatesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_Matrix_of_StatesPagingModel { Spartan_WorkFlow_Matrix_of_Statess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
