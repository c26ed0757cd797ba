/*
 * Exposes Spartan_Order_Type records keyed by short. The class adds only ListaSelAll, returning
 * Pagina's rows in a paging model. GetByKey, SelAll, SelAllComplete, ListaSelAllCount, Insert and
 * Update are inherited from BaseService<Spartan_Order_Type, short>.
 */
namespace Zalrimex.Services.Spartan_Order_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Order_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Order_TypeService
    {
        Spartan_Order_Type GetByKey(short Key, bool ConRelaciones = false);
        /// <summary>
        /// Defaults make SelAll() pass false with empty where and order strings. Their
        /// interpretation belongs to the inherited implementation.
        /// </summary>
        IList<Spartan_Order_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Order_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Order_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Order_Type entity);
        int Update(Spartan_Order_Type entity);
    }

    public class Spartan_Order_TypeService : BaseService<Spartan_Order_Type, short>, ISpartan_Order_TypeService
    {
        public Spartan_Order_TypeService(IRepository<Spartan_Order_Type> repository) : base(repository)
        {
        }

        public Spartan_Order_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Order_TypePagingModel { Spartan_Order_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
