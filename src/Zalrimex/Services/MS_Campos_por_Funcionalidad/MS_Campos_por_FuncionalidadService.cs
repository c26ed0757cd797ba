/*
 * Provides key lookup, listing, counting, paging and writes for MS_Campos_por_Funcionalidad behind
 * IMS_Campos_por_FuncionalidadService. The class defines only a constructor and ListaSelAll. All
 * other members come from BaseService<MS_Campos_por_Funcionalidad, int> and use the repository it
 * receives.
 */
namespace Zalrimex.Services.MS_Campos_por_Funcionalidad
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Campos_por_Funcionalidad;
    using Zalrimex.Core.Data;

    public interface IMS_Campos_por_FuncionalidadService
    {
        MS_Campos_por_Funcionalidad GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Campos_por_Funcionalidad> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Campos_por_Funcionalidad> SelAllComplete(bool ConRelaciones = false);
        MS_Campos_por_FuncionalidadPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Campos_por_Funcionalidad entity);
        int Update(MS_Campos_por_Funcionalidad entity);
        int Update_Datos_Generales(MS_Campos_por_Funcionalidad entity);
        bool Delete(int Key);
    }

    public class MS_Campos_por_FuncionalidadService : BaseService<MS_Campos_por_Funcionalidad, int>, IMS_Campos_por_FuncionalidadService
    {
        public MS_Campos_por_FuncionalidadService(IRepository<MS_Campos_por_Funcionalidad> repository) : base(repository)
        {
        }

        /// <summary>
        /// Pagina is called with the arguments as received, and its result is put in a new model.
        /// Optional defaults are bound to the interface declaration, so the class signature needs
        /// all four values.
        /// </summary>
        public MS_Campos_por_FuncionalidadPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Campos_por_FuncionalidadPagingModel { MS_Campos_por_Funcionalidads = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
