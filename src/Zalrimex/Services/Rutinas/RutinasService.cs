/*
 * Serves Rutinas records through IRutinasService. Key lookup, listing, counting, insert, update
 * and delete are inherited from BaseService<Rutinas, int>, which works over the injected
 * repository. The class adds only the constructor and ListaSelAll, which wraps the page returned
 * by Pagina in a RutinasPagingModel.
 */
namespace Zalrimex.Services.Rutinas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Rutinas;
    using Zalrimex.Core.Data;

    public interface IRutinasService
    {
        Rutinas GetByKey(int Key, bool ConRelaciones = false);
        IList<Rutinas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Rutinas> SelAllComplete(bool ConRelaciones = false);
        RutinasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Rutinas entity);
        int Update(Rutinas entity);
        int Update_Datos_Generales(Rutinas entity);
        bool Delete(int Key);
    }

    public class RutinasService : BaseService<Rutinas, int>, IRutinasService
    {
        public RutinasService(IRepository<Rutinas> repository) : base(repository)
        {
        }

        /// <summary>
        /// This signature has no defaults, unlike the interface, so direct calls on RutinasService
        /// must pass all four arguments. Calls made through IRutinasService may leave out where and
        /// order, and those then arrive as empty strings.
        /// </summary>
        public RutinasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new RutinasPagingModel { Rutinass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
