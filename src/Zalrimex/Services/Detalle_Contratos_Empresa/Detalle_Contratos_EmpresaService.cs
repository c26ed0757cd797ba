/*
 * Handles Detalle_Contratos_Empresa records through BaseService over an injected repository. The
 * interface adds a second SelAllComplete overload that takes a where filter, and that overload is
 * also satisfied by inherited code. ListaSelAll wraps the inherited Pagina result in a paging
 * model.
 */
namespace Zalrimex.Services.Detalle_Contratos_Empresa
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Contratos_Empresa;
    using Zalrimex.Core.Data;

    public interface IDetalle_Contratos_EmpresaService
    {
        Detalle_Contratos_Empresa GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Contratos_Empresa> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// This overload has no defaults, so a call with one argument or none resolves to the other
        /// SelAllComplete. Its implementation must be inherited, since the class declares none.
        /// </summary>
        IList<Detalle_Contratos_Empresa> SelAllComplete(bool ConRelaciones, string where);
        IList<Detalle_Contratos_Empresa> SelAllComplete(bool ConRelaciones = false);
        Detalle_Contratos_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Contratos_Empresa entity);
        int Update(Detalle_Contratos_Empresa entity);
        int Update_Datos_Generales(Detalle_Contratos_Empresa entity);
        bool Delete(int Key);
    }

    public class Detalle_Contratos_EmpresaService : BaseService<Detalle_Contratos_Empresa, int>, IDetalle_Contratos_EmpresaService
    {
        public Detalle_Contratos_EmpresaService(IRepository<Detalle_Contratos_Empresa> repository) : base(repository)
        {
        }

        public Detalle_Contratos_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Contratos_EmpresaPagingModel { Detalle_Contratos_Empresas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
