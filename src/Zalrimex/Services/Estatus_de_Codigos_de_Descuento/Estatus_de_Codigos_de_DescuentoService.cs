/*
 * Handles Estatus_de_Codigos_de_Descuento records keyed by int. The service class hands its
 * repository to BaseService and implements only ListaSelAll itself, so all other interface members
 * come from the base.
 */
namespace Zalrimex.Services.Estatus_de_Codigos_de_Descuento
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_de_Codigos_de_Descuento;
    using Zalrimex.Core.Data;

    public interface IEstatus_de_Codigos_de_DescuentoService
    {
        Estatus_de_Codigos_de_Descuento GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_de_Codigos_de_Descuento> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_de_Codigos_de_Descuento> SelAllComplete(bool ConRelaciones = false);
        Estatus_de_Codigos_de_DescuentoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Requires an explicit where string, since no default is declared for it here.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Estatus_de_Codigos_de_Descuento entity);
        int Update(Estatus_de_Codigos_de_Descuento entity);
        int Update_Datos_Generales(Estatus_de_Codigos_de_Descuento entity);
        bool Delete(int Key);
    }

    public class Estatus_de_Codigos_de_DescuentoService : BaseService<Estatus_de_Codigos_de_Descuento, int>, IEstatus_de_Codigos_de_DescuentoService
    {
        public Estatus_de_Codigos_de_DescuentoService(IRepository<Estatus_de_Codigos_de_Descuento> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps the rows from Pagina in the model's Estatus_de_Codigos_de_Descuentos list. Callers
        /// on the class type must pass where and order, because the empty defaults live only on the
        /// interface.
        /// </summary>
        public Estatus_de_Codigos_de_DescuentoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_de_Codigos_de_DescuentoPagingModel { Estatus_de_Codigos_de_Descuentos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
