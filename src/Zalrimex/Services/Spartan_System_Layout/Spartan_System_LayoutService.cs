/*
 * Gives callers CRUD without delete, plus counting and paging, for Spartan_System_Layout records
 * with an int key. The inherited BaseService members do the work over the injected repository. The
 * class only adapts the page returned by Pagina to the layout paging model.
 */
namespace Zalrimex.Services.Spartan_System_Layout
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_System_Layout;
    using Zalrimex.Core.Data;

    public interface ISpartan_System_LayoutService
    {
        Spartan_System_Layout GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_System_Layout> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_System_Layout> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Default values here apply only to interface-typed calls, because the class signature has
        /// none.
        /// </summary>
        Spartan_System_LayoutPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_System_Layout entity);
        int Update(Spartan_System_Layout entity);
    }

    public class Spartan_System_LayoutService : BaseService<Spartan_System_Layout, int>, ISpartan_System_LayoutService
    {
        public Spartan_System_LayoutService(IRepository<Spartan_System_Layout> repository) : base(repository)
        {
        }

        public Spartan_System_LayoutPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_System_LayoutPagingModel { Spartan_System_Layouts = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
