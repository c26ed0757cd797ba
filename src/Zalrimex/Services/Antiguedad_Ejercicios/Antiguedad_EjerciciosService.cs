/*
 * Serves the Antiguedad_Ejercicios catalog. Every member of IAntiguedad_EjerciciosService except
 * ListaSelAll is satisfied by public methods inherited from BaseService with int keys, and those
 * methods pass each call to the injected IRepository.
 */
namespace Zalrimex.Services.Antiguedad_Ejercicios
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Antiguedad_Ejercicios;
    using Zalrimex.Core.Data;

    public interface IAntiguedad_EjerciciosService
    {
        /// <summary>
        /// These defaults apply only to calls made through the interface, because the inherited
        /// BaseService methods declare none.
        /// </summary>
        Antiguedad_Ejercicios GetByKey(int Key, bool ConRelaciones = false);
        IList<Antiguedad_Ejercicios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Antiguedad_Ejercicios> SelAllComplete(bool ConRelaciones = false);
        Antiguedad_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Antiguedad_Ejercicios entity);
        int Update(Antiguedad_Ejercicios entity);
        int Update_Datos_Generales(Antiguedad_Ejercicios entity);
        bool Delete(int Key);
    }

    public class Antiguedad_EjerciciosService : BaseService<Antiguedad_Ejercicios, int>, IAntiguedad_EjerciciosService
    {
        public Antiguedad_EjerciciosService(IRepository<Antiguedad_Ejercicios> repository) : base(repository)
        {
        }

        public Antiguedad_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only the list property is set, with the page that Pagina copies from the repository.
            // ListaSelAllCount gives the matching total for the same where filter.
            return new Antiguedad_EjerciciosPagingModel { Antiguedad_Ejercicioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
