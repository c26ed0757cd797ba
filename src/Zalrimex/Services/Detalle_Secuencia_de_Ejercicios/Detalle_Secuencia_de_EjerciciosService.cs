/*
 * Handles Detalle_Secuencia_de_Ejercicios records through IDetalle_Secuencia_de_EjerciciosService.
 * The class inherits from BaseService keyed by int, so GetByKey, the SelAll variants, the count,
 * insert, both updates and delete all come from the base class. The constructor's only job is to
 * pass its repository to that base class.
 */
namespace Zalrimex.Services.Detalle_Secuencia_de_Ejercicios
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Secuencia_de_Ejercicios;
    using Zalrimex.Core.Data;

    public interface IDetalle_Secuencia_de_EjerciciosService
    {
        Detalle_Secuencia_de_Ejercicios GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Secuencia_de_Ejercicios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Secuencia_de_Ejercicios> SelAllComplete(bool ConRelaciones = false);
        Detalle_Secuencia_de_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Secuencia_de_Ejercicios entity);
        int Update(Detalle_Secuencia_de_Ejercicios entity);
        int Update_Datos_Generales(Detalle_Secuencia_de_Ejercicios entity);
        bool Delete(int Key);
    }

    public class Detalle_Secuencia_de_EjerciciosService : BaseService<Detalle_Secuencia_de_Ejercicios, int>, IDetalle_Secuencia_de_EjerciciosService
    {
        public Detalle_Secuencia_de_EjerciciosService(IRepository<Detalle_Secuencia_de_Ejercicios> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps the page from Pagina in a new model on every call, setting only
        /// Detalle_Secuencia_de_Ejercicioss.
        /// </summary>
        public Detalle_Secuencia_de_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Secuencia_de_EjerciciosPagingModel { Detalle_Secuencia_de_Ejercicioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
