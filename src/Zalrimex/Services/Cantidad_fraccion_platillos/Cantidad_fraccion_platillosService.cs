/*
 * Serves the Cantidad_fraccion_platillos catalog. Lookups, filtered listings, counts, inserts,
 * updates and deletes come from BaseService with int keys, and each is forwarded to
 * IRepository<Cantidad_fraccion_platillos>. The class implements only ListaSelAll, wrapping one
 * page in its paging model.
 */
namespace Zalrimex.Services.Cantidad_fraccion_platillos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Cantidad_fraccion_platillos;
    using Zalrimex.Core.Data;

    public interface ICantidad_fraccion_platillosService
    {
        /// <summary>
        /// The interface defaults (ConRelaciones false, empty where and order) apply only to calls
        /// typed as the interface, not to calls on the class.
        /// </summary>
        Cantidad_fraccion_platillos GetByKey(int Key, bool ConRelaciones = false);
        IList<Cantidad_fraccion_platillos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Cantidad_fraccion_platillos> SelAllComplete(bool ConRelaciones = false);
        Cantidad_fraccion_platillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Cantidad_fraccion_platillos entity);
        int Update(Cantidad_fraccion_platillos entity);
        int Update_Datos_Generales(Cantidad_fraccion_platillos entity);
        bool Delete(int Key);
    }

    public class Cantidad_fraccion_platillosService : BaseService<Cantidad_fraccion_platillos, int>, ICantidad_fraccion_platillosService
    {
        public Cantidad_fraccion_platillosService(IRepository<Cantidad_fraccion_platillos> repository) : base(repository)
        {
        }

        public Cantidad_fraccion_platillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only the list property is set. The list is a new List<T> copied from the repository
            // page.
            return new Cantidad_fraccion_platillosPagingModel { Cantidad_fraccion_platilloss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
