/*
 * Provides Detalle_pantalla_Gallanix records to callers through IDetalle_pantalla_GallanixService.
 * The class derives from BaseService with an int key, so lookups, lists, counts, inserts, updates
 * and deletes are inherited and only the paging wrapper is written here.
 */
namespace Zalrimex.Services.Detalle_pantalla_Gallanix
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_pantalla_Gallanix;
    using Zalrimex.Core.Data;

    public interface IDetalle_pantalla_GallanixService
    {
        Detalle_pantalla_Gallanix GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_pantalla_Gallanix> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_pantalla_Gallanix> SelAllComplete(bool ConRelaciones = false);
        Detalle_pantalla_GallanixPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_pantalla_Gallanix entity);
        int Update(Detalle_pantalla_Gallanix entity);
        int Update_Datos_Generales(Detalle_pantalla_Gallanix entity);
        bool Delete(int Key);
    }

    public class Detalle_pantalla_GallanixService : BaseService<Detalle_pantalla_Gallanix, int>, IDetalle_pantalla_GallanixService
    {
        public Detalle_pantalla_GallanixService(IRepository<Detalle_pantalla_Gallanix> repository) : base(repository)
        {
        }

        /// <summary>
        /// Through the class type this needs all four arguments. Through the interface,
        /// ListaSelAll(20, 10) forwards 20, 10, "" and "" to Pagina.
        /// </summary>
        public Detalle_pantalla_GallanixPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_pantalla_GallanixPagingModel { Detalle_pantalla_Gallanixs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
