/*
 * Serves Ubicaciones_Eventos_Empresa records, keyed by int, through
 * IUbicaciones_Eventos_EmpresaService. All interface members except ListaSelAll are inherited from
 * BaseService<Ubicaciones_Eventos_Empresa, int>, which works over the repository given to the
 * constructor.
 */
namespace Zalrimex.Services.Ubicaciones_Eventos_Empresa
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa;
    using Zalrimex.Core.Data;

    public interface IUbicaciones_Eventos_EmpresaService
    {
        Ubicaciones_Eventos_Empresa GetByKey(int Key, bool ConRelaciones = false);
        IList<Ubicaciones_Eventos_Empresa> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Ubicaciones_Eventos_Empresa> SelAllComplete(bool ConRelaciones = false);
        Ubicaciones_Eventos_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// where has no default, unlike the paging call above it.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Ubicaciones_Eventos_Empresa entity);
        int Update(Ubicaciones_Eventos_Empresa entity);
        int Update_Datos_Generales(Ubicaciones_Eventos_Empresa entity);
        bool Delete(int Key);
    }

    public class Ubicaciones_Eventos_EmpresaService : BaseService<Ubicaciones_Eventos_Empresa, int>, IUbicaciones_Eventos_EmpresaService
    {
        public Ubicaciones_Eventos_EmpresaService(IRepository<Ubicaciones_Eventos_Empresa> repository) : base(repository)
        {
        }

        /// <summary>
        /// Defaults for where and order come only from the interface, so a call typed as this class
        /// must pass them explicitly. The returned model sets only Ubicaciones_Eventos_Empresas,
        /// from the inherited Pagina.
        /// </summary>
        public Ubicaciones_Eventos_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Ubicaciones_Eventos_EmpresaPagingModel { Ubicaciones_Eventos_Empresas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
