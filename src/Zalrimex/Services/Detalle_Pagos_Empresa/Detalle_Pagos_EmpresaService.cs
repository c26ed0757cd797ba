/*
 * Covers Detalle_Pagos_Empresa records with a BaseService-derived class over an injected
 * repository. All interface members but ListaSelAll are inherited. ListaSelAll puts the result of
 * the inherited Pagina into a new paging model.
 */
namespace Zalrimex.Services.Detalle_Pagos_Empresa
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Pagos_Empresa;
    using Zalrimex.Core.Data;

    public interface IDetalle_Pagos_EmpresaService
    {
        Detalle_Pagos_Empresa GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Pagos_Empresa> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Pagos_Empresa> SelAllComplete(bool ConRelaciones = false);
        Detalle_Pagos_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Pagos_Empresa entity);
        int Update(Detalle_Pagos_Empresa entity);
        int Update_Datos_Generales(Detalle_Pagos_Empresa entity);
        /// <summary>
        /// Delete returns a bool, while Insert and the two updates return an int.
        /// </summary>
        bool Delete(int Key);
    }

    public class Detalle_Pagos_EmpresaService : BaseService<Detalle_Pagos_Empresa, int>, IDetalle_Pagos_EmpresaService
    {
        /// <summary>
        /// The constructor only passes the repository to the base.
        /// </summary>
        public Detalle_Pagos_EmpresaService(IRepository<Detalle_Pagos_Empresa> repository) : base(repository)
        {
        }

        /// <summary>
        /// Omitting where or order is allowed only through the interface.
        /// </summary>
        public Detalle_Pagos_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Pagos_EmpresaPagingModel { Detalle_Pagos_Empresas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
