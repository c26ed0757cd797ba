/*
 * Provides CRUD, listing and paging for one entity with an int key, with nearly everything
 * inherited from BaseService. The class adds only ListaSelAll, which turns the output of the
 * inherited Pagina into a paging model. It holds no state besides what the base keeps from the
 * repository given to the constructor.
 */
namespace Zalrimex.Services.MS_Semanas_Planes
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Semanas_Planes;
    using Zalrimex.Core.Data;

    public interface IMS_Semanas_PlanesService
    {
        MS_Semanas_Planes GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Semanas_Planes> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Semanas_Planes> SelAllComplete(bool ConRelaciones = false);
        MS_Semanas_PlanesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Semanas_Planes entity);
        int Update(MS_Semanas_Planes entity);
        int Update_Datos_Generales(MS_Semanas_Planes entity);
        bool Delete(int Key);
    }

    public class MS_Semanas_PlanesService : BaseService<MS_Semanas_Planes, int>, IMS_Semanas_PlanesService
    {
        public MS_Semanas_PlanesService(IRepository<MS_Semanas_Planes> repository) : base(repository)
        {
        }

        /// <summary>
        /// Only the collection property is assigned in the initializer, and it receives the result
        /// of Pagina unchanged.
        /// </summary>
        public MS_Semanas_PlanesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Semanas_PlanesPagingModel { MS_Semanas_Planess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
