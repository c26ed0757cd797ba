/*
 * Service for Tipo_Ejercicio by int key. Lookup, listing, counting, insert, two update paths and
 * delete are inherited from BaseService, and paging is added here.
 */
namespace Zalrimex.Services.Tipo_Ejercicio
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_Ejercicio;
    using Zalrimex.Core.Data;

    public interface ITipo_EjercicioService
    {
        Tipo_Ejercicio GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_Ejercicio> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_Ejercicio> SelAllComplete(bool ConRelaciones = false);
        Tipo_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_Ejercicio entity);
        int Update(Tipo_Ejercicio entity);
        int Update_Datos_Generales(Tipo_Ejercicio entity);
        bool Delete(int Key);
    }

    public class Tipo_EjercicioService : BaseService<Tipo_Ejercicio, int>, ITipo_EjercicioService
    {
        public Tipo_EjercicioService(IRepository<Tipo_Ejercicio> repository) : base(repository)
        {
        }

        /// <summary>
        /// This signature has no defaults, so ListaSelAll(0, 10) does not compile on a
        /// Tipo_EjercicioService variable. Called through ITipo_EjercicioService, it passes empty
        /// where and order to Pagina.
        /// </summary>
        public Tipo_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_EjercicioPagingModel { Tipo_Ejercicios = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
