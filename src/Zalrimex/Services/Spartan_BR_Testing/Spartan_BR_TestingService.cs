/*
 * Gives callers int-keyed Spartan_BR_Testing records: lookup, listing, paging, counting and the
 * write operations. Only ListaSelAll is implemented here. The rest of the interface is met by
 * members inherited from BaseService, which takes the injected repository.
 */
namespace Zalrimex.Services.Spartan_BR_Testing
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Testing;
    using Zalrimex.Core.Data;

    /// <summary>
    /// where and order are optional only through this interface.
    /// </summary>
    public interface ISpartan_BR_TestingService
    {
        Spartan_BR_Testing GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_Testing> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Testing> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_TestingPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Testing entity);
        int Update(Spartan_BR_Testing entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_TestingService : BaseService<Spartan_BR_Testing, int>, ISpartan_BR_TestingService
    {
        public Spartan_BR_TestingService(IRepository<Spartan_BR_Testing> repository) : base(repository)
        {
        }

        public Spartan_BR_TestingPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Pagina's result for the given window, filter and order becomes Spartan_BR_Testings,
            // the one property set.
            return new Spartan_BR_TestingPagingModel { Spartan_BR_Testings = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
