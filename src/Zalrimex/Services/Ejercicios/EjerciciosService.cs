/*
 * Serves Ejercicios records through IEjerciciosService, with all data work inherited from
 * BaseService keyed by int; the class adds only the paged listing.
 */
namespace Zalrimex.Services.Ejercicios
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Ejercicios;
    using Zalrimex.Core.Data;

    public interface IEjerciciosService
    {
        /// <summary>
        /// ConRelaciones defaults to false, so GetByKey(5) and GetByKey(5, false) are the same
        /// call.
        /// </summary>
        Ejercicios GetByKey(int Key, bool ConRelaciones = false);
        IList<Ejercicios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Ejercicios> SelAllComplete(bool ConRelaciones = false);
        EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Ejercicios entity);
        int Update(Ejercicios entity);
        int Update_Datos_Generales(Ejercicios entity);
        bool Delete(int Key);
    }

    public class EjerciciosService : BaseService<Ejercicios, int>, IEjerciciosService
    {
        public EjerciciosService(IRepository<Ejercicios> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns a new EjerciciosPagingModel per call, whose Ejercicioss holds the Pagina result.
        /// </summary>
        public EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new EjerciciosPagingModel { Ejercicioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
