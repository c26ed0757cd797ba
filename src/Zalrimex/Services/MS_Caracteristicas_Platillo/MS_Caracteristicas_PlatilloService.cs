/*
 * MS_Caracteristicas_Platillo records are exposed through IMS_Caracteristicas_PlatilloService.
 * BaseService<MS_Caracteristicas_Platillo, int> supplies every member except ListaSelAll, so get,
 * list, count, insert, update and delete behave as the base class defines them.
 */
namespace Zalrimex.Services.MS_Caracteristicas_Platillo
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Caracteristicas_Platillo;
    using Zalrimex.Core.Data;

    public interface IMS_Caracteristicas_PlatilloService
    {
        MS_Caracteristicas_Platillo GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Caracteristicas_Platillo> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Caracteristicas_Platillo> SelAllComplete(bool ConRelaciones = false);
        MS_Caracteristicas_PlatilloPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Caracteristicas_Platillo entity);
        int Update(MS_Caracteristicas_Platillo entity);
        int Update_Datos_Generales(MS_Caracteristicas_Platillo entity);
        bool Delete(int Key);
    }

    public class MS_Caracteristicas_PlatilloService : BaseService<MS_Caracteristicas_Platillo, int>, IMS_Caracteristicas_PlatilloService
    {
        /// <summary>
        /// The constructor adds nothing beyond passing the repository to the base.
        /// </summary>
        public MS_Caracteristicas_PlatilloService(IRepository<MS_Caracteristicas_Platillo> repository) : base(repository)
        {
        }

        /// <summary>
        /// A new model wraps the Pagina result on each call. Where and order are mandatory here and
        /// optional only through the interface.
        /// </summary>
        public MS_Caracteristicas_PlatilloPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Caracteristicas_PlatilloPagingModel { MS_Caracteristicas_Platillos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
