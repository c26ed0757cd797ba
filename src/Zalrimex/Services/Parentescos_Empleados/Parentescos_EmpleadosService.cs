/*
 * Provides CRUD, listing, counting and paging for one int-keyed entity. BaseService must supply
 * every interface member except ListaSelAll. The constructor forwards the repository to the base,
 * and ListaSelAll wraps the result of the inherited Pagina in a paging model.
 */
namespace Zalrimex.Services.Parentescos_Empleados
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Parentescos_Empleados;
    using Zalrimex.Core.Data;

    public interface IParentescos_EmpleadosService
    {
        Parentescos_Empleados GetByKey(int Key, bool ConRelaciones = false);
        IList<Parentescos_Empleados> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Parentescos_Empleados> SelAllComplete(bool ConRelaciones = false);
        Parentescos_EmpleadosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Parentescos_Empleados entity);
        int Update(Parentescos_Empleados entity);
        int Update_Datos_Generales(Parentescos_Empleados entity);
        bool Delete(int Key);
    }

    public class Parentescos_EmpleadosService : BaseService<Parentescos_Empleados, int>, IParentescos_EmpleadosService
    {
        public Parentescos_EmpleadosService(IRepository<Parentescos_Empleados> repository) : base(repository)
        {
        }

        /// <summary>
        /// Only the collection property is assigned, taking Pagina's result as is. The arguments
        /// reach Pagina without any checks.
        /// </summary>
        public Parentescos_EmpleadosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Parentescos_EmpleadosPagingModel { Parentescos_Empleadoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
