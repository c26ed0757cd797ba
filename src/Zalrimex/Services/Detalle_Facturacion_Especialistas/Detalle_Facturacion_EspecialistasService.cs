/*
 * Handles Detalle_Facturacion_Especialistas records. Its interface members come from BaseService
 * over the repository given at construction, except ListaSelAll, which is written here.
 * ListaSelAll passes range, filter and order to the inherited Pagina and wraps what comes back in
 * a paging model.
 */
namespace Zalrimex.Services.Detalle_Facturacion_Especialistas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Facturacion_Especialistas;
    using Zalrimex.Core.Data;

    public interface IDetalle_Facturacion_EspecialistasService
    {
        Detalle_Facturacion_Especialistas GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Facturacion_Especialistas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// This SelAllComplete takes only the boolean flag, which defaults to false through the
        /// interface.
        /// </summary>
        IList<Detalle_Facturacion_Especialistas> SelAllComplete(bool ConRelaciones = false);
        Detalle_Facturacion_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Facturacion_Especialistas entity);
        int Update(Detalle_Facturacion_Especialistas entity);
        int Update_Datos_Generales(Detalle_Facturacion_Especialistas entity);
        bool Delete(int Key);
    }

    public class Detalle_Facturacion_EspecialistasService : BaseService<Detalle_Facturacion_Especialistas, int>, IDetalle_Facturacion_EspecialistasService
    {
        public Detalle_Facturacion_EspecialistasService(IRepository<Detalle_Facturacion_Especialistas> repository) : base(repository)
        {
        }

        /// <summary>
        /// The model is filled through its Detalle_Facturacion_Especialistass property alone, and
        /// any other properties it has are left unset here.
        /// </summary>
        public Detalle_Facturacion_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Facturacion_EspecialistasPagingModel { Detalle_Facturacion_Especialistass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
