/*
 * Provides Spartan_Function_Status records keyed by short; the interface ends at Update and has no
 * Delete. The constructor's repository goes to BaseService, which supplies each member except
 * ListaSelAll.
 */
namespace Zalrimex.Services.Spartan_Function_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Function_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_Function_StatusService
    {
        /// <summary>
        /// GetByKey takes short, the same type given to BaseService as its second type argument.
        /// </summary>
        Spartan_Function_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Function_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Function_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_Function_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Function_Status entity);
        int Update(Spartan_Function_Status entity);
    }

    public class Spartan_Function_StatusService : BaseService<Spartan_Function_Status, short>, ISpartan_Function_StatusService
    {
        public Spartan_Function_StatusService(IRepository<Spartan_Function_Status> repository) : base(repository)
        {
        }

        public Spartan_Function_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The list is stored in Spartan_Function_Statuss, spelled as the paging model declares
            // it; no other property of the model is set here.
            return new Spartan_Function_StatusPagingModel { Spartan_Function_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
