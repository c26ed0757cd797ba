/*
 * Handles Spartan_Report_Presentation_View records identified by an int, delegating storage work
 * to BaseService over the injected repository. The interface declares what callers see. The class
 * adds only the conversion of an inherited page into Spartan_Report_Presentation_ViewPagingModel;
 * the remaining members are bound from the base type.
 */
namespace Zalrimex.Services.Spartan_Report_Presentation_View
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Presentation_View;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_Presentation_ViewService
    {
        Spartan_Report_Presentation_View GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Report_Presentation_View> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Presentation_View> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// A caller holding the interface may omit where and order, but a call on the class itself
        /// cannot, because its implementation gives no default values.
        /// </summary>
        Spartan_Report_Presentation_ViewPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Presentation_View entity);
        int Update(Spartan_Report_Presentation_View entity);
        bool Delete(int Key);
    }

    public class Spartan_Report_Presentation_ViewService : BaseService<Spartan_Report_Presentation_View, int>, ISpartan_Report_Presentation_ViewService
    {
        public Spartan_Report_Presentation_ViewService(IRepository<Spartan_Report_Presentation_View> repository) : base(repository)
        {
        }

        public Spartan_Report_Presentation_ViewPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Report_Presentation_ViewPagingModel { Spartan_Report_Presentation_Views = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
