/*
 * Serves Duracion_Ejercicio records. BaseService with an int key supplies the interface's read,
 * count and write operations, and the class only adds a paged listing built from Pagina.
 */
namespace Zalrimex.Services.Duracion_Ejercicio
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Duracion_Ejercicio;
    using Zalrimex.Core.Data;

    public interface IDuracion_EjercicioService
    {
        Duracion_Ejercicio GetByKey(int Key, bool ConRelaciones = false);
        IList<Duracion_Ejercicio> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Duracion_Ejercicio> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Callers holding the interface may omit where and order; both then arrive at Pagina as
        /// empty strings.
        /// </summary>
        Duracion_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Duracion_Ejercicio entity);
        int Update(Duracion_Ejercicio entity);
        int Update_Datos_Generales(Duracion_Ejercicio entity);
        bool Delete(int Key);
    }

    public class Duracion_EjercicioService : BaseService<Duracion_Ejercicio, int>, IDuracion_EjercicioService
    {
        /// <summary>
        /// Keeps nothing itself; the repository goes to the base constructor.
        /// </summary>
        public Duracion_EjercicioService(IRepository<Duracion_Ejercicio> repository) : base(repository)
        {
        }

        public Duracion_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Duracion_EjercicioPagingModel { Duracion_Ejercicios = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
