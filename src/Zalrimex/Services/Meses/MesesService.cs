/*
 * Provides CRUD, listing and paging for one int-keyed entity, almost all inherited from
 * BaseService. ListaSelAll alone is written here, wrapping the inherited Pagina result.
 */
namespace Zalrimex.Services.Meses
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Meses;
    using Zalrimex.Core.Data;

    public interface IMesesService
    {
        Meses GetByKey(int Key, bool ConRelaciones = false);
        /// <summary>
        /// The filter and sort parameters are named Where and Order here, so named arguments
        /// through this interface must use those spellings. Omitted, both become empty strings and
        /// ConRelaciones becomes false.
        /// </summary>
        IList<Meses> SelAll(bool ConRelaciones = false, string Where = "", string Order = "");
        IList<Meses> SelAllComplete(bool ConRelaciones = false);
        MesesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Meses entity);
        int Update(Meses entity);
        int Update_Datos_Generales(Meses entity);
        bool Delete(int Key);
    }

    public class MesesService : BaseService<Meses, int>, IMesesService
    {
        public MesesService(IRepository<Meses> repository) : base(repository)
        {
        }

        public MesesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MesesPagingModel { Mesess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
