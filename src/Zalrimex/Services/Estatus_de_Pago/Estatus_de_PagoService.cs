/*
 * Exposes Estatus_de_Pago records keyed by int. The class forwards its repository to BaseService
 * and adds only ListaSelAll, so every other member of the interface is inherited.
 */
namespace Zalrimex.Services.Estatus_de_Pago
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_de_Pago;
    using Zalrimex.Core.Data;

    public interface IEstatus_de_PagoService
    {
        Estatus_de_Pago GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_de_Pago> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_de_Pago> SelAllComplete(bool ConRelaciones = false);
        Estatus_de_PagoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estatus_de_Pago entity);
        int Update(Estatus_de_Pago entity);
        int Update_Datos_Generales(Estatus_de_Pago entity);
        bool Delete(int Key);
    }

    public class Estatus_de_PagoService : BaseService<Estatus_de_Pago, int>, IEstatus_de_PagoService
    {
        public Estatus_de_PagoService(IRepository<Estatus_de_Pago> repository) : base(repository)
        {
        }

        /// <summary>
        /// Fills the model's Estatus_de_Pagos list with the page from Pagina. Where and order may
        /// be omitted only through the interface, where they default to empty.
        /// </summary>
        public Estatus_de_PagoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_de_PagoPagingModel { Estatus_de_Pagos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
