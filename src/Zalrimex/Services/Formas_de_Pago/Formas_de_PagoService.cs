/*
 * Handles Formas_de_Pago records keyed by int. The class forwards its repository to BaseService
 * and implements only ListaSelAll, so the other interface members come from the base class.
 */
namespace Zalrimex.Services.Formas_de_Pago
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Formas_de_Pago;
    using Zalrimex.Core.Data;

    public interface IFormas_de_PagoService
    {
        Formas_de_Pago GetByKey(int Key, bool ConRelaciones = false);
        IList<Formas_de_Pago> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Formas_de_Pago> SelAllComplete(bool ConRelaciones = false);
        Formas_de_PagoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Formas_de_Pago entity);
        int Update(Formas_de_Pago entity);
        int Update_Datos_Generales(Formas_de_Pago entity);
        bool Delete(int Key);
    }

    public class Formas_de_PagoService : BaseService<Formas_de_Pago, int>, IFormas_de_PagoService
    {
        public Formas_de_PagoService(IRepository<Formas_de_Pago> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns the rows from Pagina in the model's Formas_de_Pagos list. Where and order
        /// default to empty only when called through the interface.
        /// </summary>
        public Formas_de_PagoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Formas_de_PagoPagingModel { Formas_de_Pagos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
