/*
 * Exposes lookup, listing, counting, insert, update, delete and paging for
 * Spartan_Report_Permission_Type records keyed by a short. Everything except the paging wrapper
 * comes from BaseService, which works over the repository passed to the constructor. ListaSelAll
 * places a page from the inherited Pagina into the type-specific paging model.
 */
namespace Zalrimex.Services.Spartan_Report_Permission_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Permission_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_Permission_TypeService
    {
        Spartan_Report_Permission_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Report_Permission_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Permission_Type> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Through this interface, where and order default to empty strings. The class method
        /// declares no defaults, so a call made on the concrete type must pass all four arguments.
        /// </summary>
        Spartan_Report_Permission_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Permission_Type entity);
        int Update(Spartan_Report_Permission_Type entity);
        bool Delete(short Key);
    }

    public class Spartan_Report_Permission_TypeService : BaseService<Spartan_Report_Permission_Type, short>, ISpartan_Report_Permission_TypeService
    {
        public Spartan_Report_Permission_TypeService(IRepository<Spartan_Report_Permission_Type> repository) : base(repository)
        {
        }

        public Spartan_Report_Permission_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Report_Permission_TypePagingModel { Spartan_Report_Permission_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
