/*
 * Provides Spartan_Report_Format records keyed by int through ISpartan_Report_FormatService. The
 * class body holds only the constructor and ListaSelAll. Lookup, listing, counting, insert, update
 * and delete are all inherited from BaseService<Spartan_Report_Format, int>.
 */
namespace Zalrimex.Services.Spartan_Report_Format
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Format;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_FormatService
    {
        Spartan_Report_Format GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Report_Format> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Format> SelAllComplete(bool ConRelaciones = false);
        Spartan_Report_FormatPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Format entity);
        int Update(Spartan_Report_Format entity);
        bool Delete(int Key);
    }

    public class Spartan_Report_FormatService : BaseService<Spartan_Report_Format, int>, ISpartan_Report_FormatService
    {
        /// <summary>
        /// The repository is only passed on to the base constructor. This class keeps no fields, so
        /// any state lives in BaseService.
        /// </summary>
        public Spartan_Report_FormatService(IRepository<Spartan_Report_Format> repository) : base(repository)
        {
        }

        public Spartan_Report_FormatPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Report_FormatPagingModel { Spartan_Report_Formats = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
