/*
 * Serves Detalle_Facturacion_Vendedores records by inheriting the data operations from
 * BaseService, which is constructed with the injected repository. The single method written here,
 * ListaSelAll, delegates to the inherited Pagina and wraps the resulting list in a freshly created
 * paging model.
 */
namespace Zalrimex.Services.Detalle_Facturacion_Vendedores
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Facturacion_Vendedores;
    using Zalrimex.Core.Data;

    public interface IDetalle_Facturacion_VendedoresService
    {
        Detalle_Facturacion_Vendedores GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Facturacion_Vendedores> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Facturacion_Vendedores> SelAllComplete(bool ConRelaciones = false);
        Detalle_Facturacion_VendedoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// The count takes only a where filter, with no default, so callers must always supply it.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Detalle_Facturacion_Vendedores entity);
        int Update(Detalle_Facturacion_Vendedores entity);
        int Update_Datos_Generales(Detalle_Facturacion_Vendedores entity);
        bool Delete(int Key);
    }

    public class Detalle_Facturacion_VendedoresService : BaseService<Detalle_Facturacion_Vendedores, int>, IDetalle_Facturacion_VendedoresService
    {
        public Detalle_Facturacion_VendedoresService(IRepository<Detalle_Facturacion_Vendedores> repository) : base(repository)
        {
        }

        /// <summary>
        /// The arguments go to Pagina untouched and in the same order.
        /// </summary>
        public Detalle_Facturacion_VendedoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Facturacion_VendedoresPagingModel { Detalle_Facturacion_Vendedoress = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
