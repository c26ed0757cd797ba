/*
 * Serves Detalle_Pagos_Especialistas records. Data operations come from BaseService working over
 * the repository supplied at construction. The one method written here, ListaSelAll, wraps the
 * list returned by the inherited Pagina in a paging model, using the four arguments exactly as
 * received.
 */
namespace Zalrimex.Services.Detalle_Pagos_Especialistas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Pagos_Especialistas;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Implementations of these members are inherited from BaseService, except ListaSelAll.
    /// </summary>
    public interface IDetalle_Pagos_EspecialistasService
    {
        Detalle_Pagos_Especialistas GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Pagos_Especialistas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Pagos_Especialistas> SelAllComplete(bool ConRelaciones = false);
        Detalle_Pagos_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Pagos_Especialistas entity);
        int Update(Detalle_Pagos_Especialistas entity);
        int Update_Datos_Generales(Detalle_Pagos_Especialistas entity);
        bool Delete(int Key);
    }

    public class Detalle_Pagos_EspecialistasService : BaseService<Detalle_Pagos_Especialistas, int>, IDetalle_Pagos_EspecialistasService
    {
        public Detalle_Pagos_EspecialistasService(IRepository<Detalle_Pagos_Especialistas> repository) : base(repository)
        {
        }

        /// <summary>
        /// The result is placed in Detalle_Pagos_Especialistass, and a new model is built on each
        /// call.
        /// </summary>
        public Detalle_Pagos_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Pagos_EspecialistasPagingModel { Detalle_Pagos_Especialistass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
