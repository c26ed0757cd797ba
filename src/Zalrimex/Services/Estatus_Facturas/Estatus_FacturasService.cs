/*
 * Exposes Estatus_Facturas records keyed by int through IEstatus_FacturasService. The class only
 * forwards its repository to BaseService and writes ListaSelAll itself; the remaining interface
 * members are satisfied by inherited ones.
 */
namespace Zalrimex.Services.Estatus_Facturas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Facturas;
    using Zalrimex.Core.Data;

    public interface IEstatus_FacturasService
    {
        Estatus_Facturas GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Facturas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Facturas> SelAllComplete(bool ConRelaciones = false);
        Estatus_FacturasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estatus_Facturas entity);
        int Update(Estatus_Facturas entity);
        int Update_Datos_Generales(Estatus_Facturas entity);
        bool Delete(int Key);
    }

    public class Estatus_FacturasService : BaseService<Estatus_Facturas, int>, IEstatus_FacturasService
    {
        public Estatus_FacturasService(IRepository<Estatus_Facturas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps the page that Pagina returns in the model's Estatus_Facturass list. A caller
        /// holding this class type must pass where and order, since the defaults exist only on the
        /// interface.
        /// </summary>
        public Estatus_FacturasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_FacturasPagingModel { Estatus_Facturass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
