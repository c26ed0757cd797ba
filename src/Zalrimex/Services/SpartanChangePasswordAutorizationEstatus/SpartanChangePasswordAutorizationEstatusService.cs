/*
 * Serves SpartanChangePasswordAutorizationEstatus records through its service interface, which
 * offers key lookup, lists, a filtered count, insert, update and delete keyed by int, with no
 * Update_Datos_Generales. BaseService supplies everything except ListaSelAll. ListaSelAll returns
 * the inherited page inside a SpartanChangePasswordAutorizationEstatusPagingModel.
 */
namespace Zalrimex.Services.SpartanChangePasswordAutorizationEstatus
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.SpartanChangePasswordAutorizationEstatus;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Callers that reach this service through the interface can see only these eight members, even
    /// though the class also inherits from BaseService.
    /// </summary>
    public interface ISpartanChangePasswordAutorizationEstatusService
    {
        SpartanChangePasswordAutorizationEstatus GetByKey(int Key, bool ConRelaciones = false);
        IList<SpartanChangePasswordAutorizationEstatus> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<SpartanChangePasswordAutorizationEstatus> SelAllComplete(bool ConRelaciones = false);
        SpartanChangePasswordAutorizationEstatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(SpartanChangePasswordAutorizationEstatus entity);
        int Update(SpartanChangePasswordAutorizationEstatus entity);
        bool Delete(int Key);
    }

    /// <summary>
    /// The int type argument must match the int keys in GetByKey and Delete on the interface,
    /// because the base class implements those members.
    /// </summary>
    public class SpartanChangePasswordAutorizationEstatusService : BaseService<SpartanChangePasswordAutorizationEstatus, int>, ISpartanChangePasswordAutorizationEstatusService
    {
        public SpartanChangePasswordAutorizationEstatusService(IRepository<SpartanChangePasswordAutorizationEstatus> repository) : base(repository)
        {
        }

        /// <summary>
        /// Pagina receives the four arguments as they are, and its result fills
        /// SpartanChangePasswordAutorizationEstatuss. The interface defaults for where and order
        /// apply only to calls made through the interface.
        /// </summary>
        public SpartanChangePasswordAutorizationEstatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new SpartanChangePasswordAutorizationEstatusPagingModel { SpartanChangePasswordAutorizationEstatuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
