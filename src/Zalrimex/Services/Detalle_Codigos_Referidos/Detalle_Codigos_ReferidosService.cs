/*
 * Serves Detalle_Codigos_Referidos records. All interface members but ListaSelAll come from
 * BaseService over the supplied repository. ListaSelAll adds a thin wrapper that puts the result
 * of the inherited Pagina into a fresh paging model on each call.
 */
namespace Zalrimex.Services.Detalle_Codigos_Referidos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Codigos_Referidos;
    using Zalrimex.Core.Data;

    public interface IDetalle_Codigos_ReferidosService
    {
        /// <summary>
        /// The key parameter is named id here, so a caller using a named argument through this
        /// interface must write id rather than Key.
        /// </summary>
        Detalle_Codigos_Referidos GetByKey(int id, bool ConRelaciones = false);
        IList<Detalle_Codigos_Referidos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Codigos_Referidos> SelAllComplete(bool ConRelaciones = false);
        Detalle_Codigos_ReferidosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Codigos_Referidos entity);
        int Update(Detalle_Codigos_Referidos entity);
        int Update_Datos_Generales(Detalle_Codigos_Referidos entity);
        bool Delete(int Key);
    }

    public class Detalle_Codigos_ReferidosService : BaseService<Detalle_Codigos_Referidos, int>, IDetalle_Codigos_ReferidosService
    {
        /// <summary>
        /// The repository goes straight to the base class, and this class keeps no fields of its
        /// own.
        /// </summary>
        public Detalle_Codigos_ReferidosService(IRepository<Detalle_Codigos_Referidos> repository) : base(repository)
        {
        }

        public Detalle_Codigos_ReferidosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Codigos_ReferidosPagingModel { Detalle_Codigos_Referidoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
