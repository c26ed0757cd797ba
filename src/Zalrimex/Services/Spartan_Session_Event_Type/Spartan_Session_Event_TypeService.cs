/*
 * Exposes lookup, listing, counting, insert, update and paging for Spartan_Session_Event_Type
 * records with a short key, on top of BaseService and the repository it is given. The interface
 * has no Delete member. ListaSelAll is the only local logic: it places an inherited page into the
 * paging model.
 */
namespace Zalrimex.Services.Spartan_Session_Event_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Session_Event_Type;
    using Zalrimex.Core.Data;

    /// <summary>
    /// The contract ends at Update, so a caller that holds only this interface has no way to remove
    /// records.
    /// </summary>
    public interface ISpartan_Session_Event_TypeService
    {
        Spartan_Session_Event_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Session_Event_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Session_Event_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Session_Event_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Session_Event_Type entity);
        int Update(Spartan_Session_Event_Type entity);
    }

    public class Spartan_Session_Event_TypeService : BaseService<Spartan_Session_Event_Type, short>, ISpartan_Session_Event_TypeService
    {
        public Spartan_Session_Event_TypeService(IRepository<Spartan_Session_Event_Type> repository) : base(repository)
        {
        }

        /// <summary>
        /// The arguments reach Pagina unchanged; this method adds only the wrapping.
        /// </summary>
        public Spartan_Session_Event_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Session_Event_TypePagingModel { Spartan_Session_Event_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
