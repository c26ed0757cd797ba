/*
 * Exposes Spartan_Report_Field_Type records keyed by short, with deletion. The class adds
 * ListaSelAll, which wraps Pagina's rows in a paging model. GetByKey, SelAll, SelAllComplete,
 * ListaSelAllCount, Insert, Update and Delete come from BaseService<Spartan_Report_Field_Type,
 * short>.
 */
namespace Zalrimex.Services.Spartan_Report_Field_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Report_Field_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Report_Field_TypeService
    {
        Spartan_Report_Field_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Report_Field_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Report_Field_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Report_Field_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Report_Field_Type entity);
        int Update(Spartan_Report_Field_Type entity);
        /// <summary>
        /// Delete takes a short, matching GetByKey and the base key type. An int identifier must be
        /// cast, and values outside the short range cannot be passed intact.
        /// </summary>
        bool Delete(short Key);
    }

    public class Spartan_Report_Field_TypeService : BaseService<Spartan_Report_Field_Type, short>, ISpartan_Report_Field_TypeService
    {
        public Spartan_Report_Field_TypeService(IRepository<Spartan_Report_Field_Type> repository) : base(repository)
        {
        }

        public Spartan_Report_Field_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Report_Field_TypePagingModel { Spartan_Report_Field_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
