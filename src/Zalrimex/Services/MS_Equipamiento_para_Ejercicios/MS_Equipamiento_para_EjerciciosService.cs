/*
 * Provides lookup, listing, paging, counting, insert, update and delete for one entity with an int
 * key. Almost all of this is inherited from BaseService. The only method written here,
 * ListaSelAll, passes its arguments to the inherited Pagina and wraps the result in a paging
 * model. The constructor hands the repository straight to the base, and the class declares no
 * fields of its own.
 */
namespace Zalrimex.Services.MS_Equipamiento_para_Ejercicios
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Equipamiento_para_Ejercicios;
    using Zalrimex.Core.Data;

    public interface IMS_Equipamiento_para_EjerciciosService
    {
        MS_Equipamiento_para_Ejercicios GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Equipamiento_para_Ejercicios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Equipamiento_para_Ejercicios> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Callers using this interface may leave out where and order, which then arrive as empty
        /// strings. The class's own signature has no defaults, so code holding the concrete type
        /// must pass all four arguments.
        /// </summary>
        MS_Equipamiento_para_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Equipamiento_para_Ejercicios entity);
        int Update(MS_Equipamiento_para_Ejercicios entity);
        int Update_Datos_Generales(MS_Equipamiento_para_Ejercicios entity);
        bool Delete(int Key);
    }

    public class MS_Equipamiento_para_EjerciciosService : BaseService<MS_Equipamiento_para_Ejercicios, int>, IMS_Equipamiento_para_EjerciciosService
    {
        public MS_Equipamiento_para_EjerciciosService(IRepository<MS_Equipamiento_para_Ejercicios> repository) : base(repository)
        {
        }

        public MS_Equipamiento_para_EjerciciosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Equipamiento_para_EjerciciosPagingModel { MS_Equipamiento_para_Ejercicioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
