/*
 * Serves Tipo_de_Enfoque_del_Ejercicio records, keyed by int, through
 * ITipo_de_Enfoque_del_EjercicioService. The class writes only ListaSelAll. Every other interface
 * member is met by BaseService<Tipo_de_Enfoque_del_Ejercicio, int> over the injected repository.
 */
namespace Zalrimex.Services.Tipo_de_Enfoque_del_Ejercicio
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_Enfoque_del_Ejercicio;
    using Zalrimex.Core.Data;

    public interface ITipo_de_Enfoque_del_EjercicioService
    {
        Tipo_de_Enfoque_del_Ejercicio GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_Enfoque_del_Ejercicio> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_Enfoque_del_Ejercicio> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_Enfoque_del_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// No default is given for where, so callers always supply one.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_Enfoque_del_Ejercicio entity);
        int Update(Tipo_de_Enfoque_del_Ejercicio entity);
        int Update_Datos_Generales(Tipo_de_Enfoque_del_Ejercicio entity);
        bool Delete(int Key);
    }

    public class Tipo_de_Enfoque_del_EjercicioService : BaseService<Tipo_de_Enfoque_del_Ejercicio, int>, ITipo_de_Enfoque_del_EjercicioService
    {
        public Tipo_de_Enfoque_del_EjercicioService(IRepository<Tipo_de_Enfoque_del_Ejercicio> repository) : base(repository)
        {
        }

        /// <summary>
        /// The empty defaults for where and order exist only on the interface, so they apply only
        /// when the call goes through ITipo_de_Enfoque_del_EjercicioService. A call typed as this
        /// class must pass both strings.
        /// </summary>
        public Tipo_de_Enfoque_del_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_Enfoque_del_EjercicioPagingModel { Tipo_de_Enfoque_del_Ejercicios = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
