/*
 * Gives callers int-keyed Spartan_ChangePasswordAutorization records through lookup, listing,
 * paging, counting, insert, update and delete. The class keeps no state and writes only
 * ListaSelAll. Every other interface member must be met by a public member inherited from
 * BaseService, which receives the injected repository.
 */
namespace Zalrimex.Services.Spartan_ChangePasswordAutorization
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_ChangePasswordAutorization;
    using Zalrimex.Core.Data;

    /// <summary>
    /// ConRelaciones, where and order may be omitted only through this interface. ListaSelAllCount
    /// always needs where.
    /// </summary>
    public interface ISpartan_ChangePasswordAutorizationService
    {
        Spartan_ChangePasswordAutorization GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_ChangePasswordAutorization> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_ChangePasswordAutorization> SelAllComplete(bool ConRelaciones = false);
        Spartan_ChangePasswordAutorizationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_ChangePasswordAutorization entity);
        int Update(Spartan_ChangePasswordAutorization entity);
        bool Delete(int Key);
    }

    public class Spartan_ChangePasswordAutorizationService : BaseService<Spartan_ChangePasswordAutorization, int>, ISpartan_ChangePasswordAutorizationService
    {
        public Spartan_ChangePasswordAutorizationService(IRepository<Spartan_ChangePasswordAutorization> repository) : base(repository)
        {
        }

        public Spartan_ChangePasswordAutorizationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Passes the row window, filter and order to Pagina unchanged. It fills only
            // Spartan_ChangePasswordAutorizations on the new model.
            return new Spartan_ChangePasswordAutorizationPagingModel { Spartan_ChangePasswordAutorizations = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
