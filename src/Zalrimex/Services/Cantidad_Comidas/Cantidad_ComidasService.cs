/*
 * Serves the Cantidad_Comidas catalog. Cantidad_ComidasService relies on
 * BaseService<Cantidad_Comidas, int> for every interface member except ListaSelAll, so all reads
 * and writes go through the injected IRepository<Cantidad_Comidas>.
 */
namespace Zalrimex.Services.Cantidad_Comidas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Cantidad_Comidas;
    using Zalrimex.Core.Data;

    public interface ICantidad_ComidasService
    {
        Cantidad_Comidas GetByKey(int Key, bool ConRelaciones = false);
        IList<Cantidad_Comidas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Cantidad_Comidas> SelAllComplete(bool ConRelaciones = false);
        Cantidad_ComidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Cantidad_Comidas entity);
        int Update(Cantidad_Comidas entity);
        /// <summary>
        /// BaseService implements this by calling Update, so it behaves exactly like Update and
        /// returns the same converted int.
        /// </summary>
        int Update_Datos_Generales(Cantidad_Comidas entity);
        bool Delete(int Key);
    }

    public class Cantidad_ComidasService : BaseService<Cantidad_Comidas, int>, ICantidad_ComidasService
    {
        public Cantidad_ComidasService(IRepository<Cantidad_Comidas> repository) : base(repository)
        {
        }

        public Cantidad_ComidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Builds the paging model from the page list that Pagina copies.
            return new Cantidad_ComidasPagingModel { Cantidad_Comidass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
