/*
 * Gives access to MS_Dificultad_Ejercicios records through IMS_Dificultad_EjerciciosService. All
 * members but ListaSelAll are inherited from BaseService<MS_Dificultad_Ejercicios, int> and work
 * over the injected repository.
 */
namespace Zalrimex.Services.MS_Dificultad_Ejercicios
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Dificultad_Ejercicios;
    using Zalrimex.Core.Data;

    public interface IMS_Dificultad_EjerciciosService
    {
        MS_Dificultad_Ejercicios GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Dificultad_Ejercicios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Dificultad_Ejercicios> SelAllComplete(bool ConRelaciones = false);
        MS_Dificultad_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Dificultad_Ejercicios entity);
        int Update(MS_Dificultad_Ejercicios entity);
        int Update_Datos_Generales(MS_Dificultad_Ejercicios entity);
        bool Delete(int Key);
    }

    public class MS_Dificultad_EjerciciosService : BaseService<MS_Dificultad_Ejercicios, int>, IMS_Dificultad_EjerciciosService
    {
        public MS_Dificultad_EjerciciosService(IRepository<MS_Dificultad_Ejercicios> repository) : base(repository)
        {
        }

        /// <summary>
        /// The arguments go to Pagina exactly as the caller passed them, and the result is wrapped
        /// in a fresh model. The interface's empty-string defaults do not apply when calling on
        /// this class.
        /// </summary>
        public MS_Dificultad_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Dificultad_EjerciciosPagingModel { MS_Dificultad_Ejercicioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
