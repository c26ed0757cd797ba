/*
 * Exposes int-keyed Spartan_Format records for lookup, listing, paging, counting, insert, update
 * and delete. The class stores nothing and adds only ListaSelAll. The rest of the interface must
 * come from public members inherited from BaseService.
 */
namespace Zalrimex.Services.Spartan_Format
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Format;
    using Zalrimex.Core.Data;

    /// <summary>
    /// where and order are optional only when called through this interface.
    /// </summary>
    public interface ISpartan_FormatService
    {
        Spartan_Format GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Format> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Format> SelAllComplete(bool ConRelaciones = false);
        Spartan_FormatPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Format entity);
        int Update(Spartan_Format entity);
        bool Delete(int Key);
    }

    public class Spartan_FormatService : BaseService<Spartan_Format, int>, ISpartan_FormatService
    {
        public Spartan_FormatService(IRepository<Spartan_Format> repository) : base(repository)
        {
        }

        public Spartan_FormatPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only Spartan_Formats is set, from Pagina.
            return new Spartan_FormatPagingModel { Spartan_Formats = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
