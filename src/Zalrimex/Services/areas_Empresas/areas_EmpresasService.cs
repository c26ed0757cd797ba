/*
 * Serves areas_Empresas records: lookup by key, filtered and ordered lists, paging, counts,
 * inserts, updates and deletes. The class passes the repository to BaseService and writes only
 * ListaSelAll, so every other interface member must come from BaseService.
 */
namespace Zalrimex.Services.areas_Empresas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.areas_Empresas;
    using Zalrimex.Core.Data;

    public interface Iareas_EmpresasService
    {
        areas_Empresas GetByKey(int Key, bool ConRelaciones = false);
        IList<areas_Empresas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<areas_Empresas> SelAllComplete(bool ConRelaciones = false);
        areas_EmpresasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(areas_Empresas entity);
        int Update(areas_Empresas entity);
        int Update_Datos_Generales(areas_Empresas entity);
        bool Delete(int Key);
    }

    public class areas_EmpresasService : BaseService<areas_Empresas, int>, Iareas_EmpresasService
    {
        public areas_EmpresasService(IRepository<areas_Empresas> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface gives where and order empty-string defaults, but this method has none, so
        /// callers holding the concrete class must pass both. The page rows from Pagina go into the
        /// model's areas_Empresass list.
        /// </summary>
        public areas_EmpresasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new areas_EmpresasPagingModel { areas_Empresass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
