/*
 * Exposes Spartan_Menu_Style records keyed by short, through an interface without Delete. The
 * class adds only ListaSelAll, which builds a Spartan_Menu_StylePagingModel from Pagina's result;
 * every other member is inherited from BaseService.
 */
namespace Zalrimex.Services.Spartan_Menu_Style
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Menu_Style;
    using Zalrimex.Core.Data;

    public interface ISpartan_Menu_StyleService
    {
        /// <summary>
        /// ConRelaciones defaults to false, so GetByKey(k) and GetByKey(k, false) are the same
        /// call.
        /// </summary>
        Spartan_Menu_Style GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Menu_Style> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Menu_Style> SelAllComplete(bool ConRelaciones = false);
        Spartan_Menu_StylePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Menu_Style entity);
        int Update(Spartan_Menu_Style entity);
    }

    public class Spartan_Menu_StyleService : BaseService<Spartan_Menu_Style, short>, ISpartan_Menu_StyleService
    {
        public Spartan_Menu_StyleService(IRepository<Spartan_Menu_Style> repository) : base(repository)
        {
        }

        /// <summary>
        /// Arguments pass to Pagina in the order received.
        /// </summary>
        public Spartan_Menu_StylePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Menu_StylePagingModel { Spartan_Menu_Styles = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
