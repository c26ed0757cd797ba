/*
 * Serves Detalle_Ejercicios_Rutinas records. Most of the interface is met by inherited BaseService
 * members working over the repository given to the constructor. ListaSelAll is written here and
 * hands its arguments to Pagina, placing the returned list in a new paging model.
 */
namespace Zalrimex.Services.Detalle_Ejercicios_Rutinas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas;
    using Zalrimex.Core.Data;

    public interface IDetalle_Ejercicios_RutinasService
    {
        Detalle_Ejercicios_Rutinas GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Ejercicios_Rutinas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Ejercicios_Rutinas> SelAllComplete(bool ConRelaciones = false);
        Detalle_Ejercicios_RutinasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Ejercicios_Rutinas entity);
        int Update(Detalle_Ejercicios_Rutinas entity);
        int Update_Datos_Generales(Detalle_Ejercicios_Rutinas entity);
        bool Delete(int Key);
    }

    /// <summary>
    /// The second type argument, int, matches the int key that GetByKey and Delete take in this
    /// interface.
    /// </summary>
    public class Detalle_Ejercicios_RutinasService : BaseService<Detalle_Ejercicios_Rutinas, int>, IDetalle_Ejercicios_RutinasService
    {
        public Detalle_Ejercicios_RutinasService(IRepository<Detalle_Ejercicios_Rutinas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Each call builds a new model, and nothing is cached between calls.
        /// </summary>
        public Detalle_Ejercicios_RutinasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Ejercicios_RutinasPagingModel { Detalle_Ejercicios_Rutinass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
