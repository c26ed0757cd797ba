/*
 * Exposes Frecuencia_Ejercicio records keyed by int. The service class hands its repository to
 * BaseService and writes only ListaSelAll, so all the other interface members are inherited from
 * that base.
 */
namespace Zalrimex.Services.Frecuencia_Ejercicio
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Frecuencia_Ejercicio;
    using Zalrimex.Core.Data;

    public interface IFrecuencia_EjercicioService
    {
        Frecuencia_Ejercicio GetByKey(int Key, bool ConRelaciones = false);
        IList<Frecuencia_Ejercicio> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Frecuencia_Ejercicio> SelAllComplete(bool ConRelaciones = false);
        Frecuencia_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Frecuencia_Ejercicio entity);
        int Update(Frecuencia_Ejercicio entity);
        int Update_Datos_Generales(Frecuencia_Ejercicio entity);
        bool Delete(int Key);
    }

    public class Frecuencia_EjercicioService : BaseService<Frecuencia_Ejercicio, int>, IFrecuencia_EjercicioService
    {
        public Frecuencia_EjercicioService(IRepository<Frecuencia_Ejercicio> repository) : base(repository)
        {
        }

        /// <summary>
        /// Sets the model's Frecuencia_Ejercicios list to the page Pagina returns. A caller typed
        /// as this class must give where and order, because the defaults exist only on the
        /// interface.
        /// </summary>
        public Frecuencia_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Frecuencia_EjercicioPagingModel { Frecuencia_Ejercicios = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
