/*
 * Serves Detalle_Preferencia_Bebidas records through an interface whose lookup, list, count,
 * insert, update and delete members are supplied by the inherited BaseService keyed by int. The
 * class itself adds only the paged listing, which wraps the base Pagina result in a paging model.
 */
namespace Zalrimex.Services.Detalle_Preferencia_Bebidas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Preferencia_Bebidas;
    using Zalrimex.Core.Data;

    public interface IDetalle_Preferencia_BebidasService
    {
        Detalle_Preferencia_Bebidas GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Preferencia_Bebidas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Preferencia_Bebidas> SelAllComplete(bool ConRelaciones = false);
        Detalle_Preferencia_BebidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Preferencia_Bebidas entity);
        int Update(Detalle_Preferencia_Bebidas entity);
        int Update_Datos_Generales(Detalle_Preferencia_Bebidas entity);
        bool Delete(int Key);
    }

    public class Detalle_Preferencia_BebidasService : BaseService<Detalle_Preferencia_Bebidas, int>, IDetalle_Preferencia_BebidasService
    {
        public Detalle_Preferencia_BebidasService(IRepository<Detalle_Preferencia_Bebidas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Both filter strings are forwarded unchanged to Pagina. The interface's empty-string
        /// defaults apply only when the call is made through the interface type.
        /// </summary>
        public Detalle_Preferencia_BebidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Preferencia_BebidasPagingModel { Detalle_Preferencia_Bebidass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
