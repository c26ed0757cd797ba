/*
 * Serves the Dashboard_Status catalog with short keys. BaseService<Dashboard_Status, short>
 * supplies GetByKey and Delete taking short, plus listings, counts and writes, all forwarded to
 * IRepository<Dashboard_Status>. The class adds ListaSelAll for paging.
 */
namespace Zalrimex.Services.Dashboard_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Dashboard_Status;
    using Zalrimex.Core.Data;

    public interface IDashboard_StatusService
    {
        /// <summary>
        /// Bound to BaseService.GetByKey(TKey, bool) with TKey short. A key such as 3 reaches the
        /// repository as a boxed short, not an int.
        /// </summary>
        Dashboard_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Dashboard_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Dashboard_Status> SelAllComplete(bool ConRelaciones = false);
        Dashboard_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Dashboard_Status entity);
        int Update(Dashboard_Status entity);
        int Update_Datos_Generales(Dashboard_Status entity);
        bool Delete(short Key);
    }

    public class Dashboard_StatusService : BaseService<Dashboard_Status, short>, IDashboard_StatusService
    {
        public Dashboard_StatusService(IRepository<Dashboard_Status> repository) : base(repository)
        {
        }

        public Dashboard_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Sets only the list property, from Pagina.
            return new Dashboard_StatusPagingModel { Dashboard_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
