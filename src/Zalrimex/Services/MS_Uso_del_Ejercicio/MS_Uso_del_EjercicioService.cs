/*
 * Offers CRUD, listing and paging for one int-keyed entity, inherited from BaseService apart from
 * ListaSelAll. That method builds a paging model around whatever the inherited Pagina returns for
 * the given start row, row count, filter and order.
 */
namespace Zalrimex.Services.MS_Uso_del_Ejercicio
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Uso_del_Ejercicio;
    using Zalrimex.Core.Data;

    public interface IMS_Uso_del_EjercicioService
    {
        MS_Uso_del_Ejercicio GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Uso_del_Ejercicio> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Uso_del_Ejercicio> SelAllComplete(bool ConRelaciones = false);
        MS_Uso_del_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Uso_del_Ejercicio entity);
        int Update(MS_Uso_del_Ejercicio entity);
        int Update_Datos_Generales(MS_Uso_del_Ejercicio entity);
        bool Delete(int Key);
    }

    public class MS_Uso_del_EjercicioService : BaseService<MS_Uso_del_Ejercicio, int>, IMS_Uso_del_EjercicioService
    {
        public MS_Uso_del_EjercicioService(IRepository<MS_Uso_del_Ejercicio> repository) : base(repository)
        {
        }

        /// <summary>
        /// No validation happens here. For example, ListaSelAll(0, 25, "", "") hands 0, 25 and two
        /// empty strings straight to Pagina.
        /// </summary>
        public MS_Uso_del_EjercicioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Uso_del_EjercicioPagingModel { MS_Uso_del_Ejercicios = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
