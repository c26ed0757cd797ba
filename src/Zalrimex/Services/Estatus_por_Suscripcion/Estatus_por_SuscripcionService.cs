/*
 * Serves Estatus_por_Suscripcion records keyed by int. The class gives its repository to
 * BaseService and defines only ListaSelAll; every other interface member is met by what it
 * inherits.
 */
namespace Zalrimex.Services.Estatus_por_Suscripcion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_por_Suscripcion;
    using Zalrimex.Core.Data;

    public interface IEstatus_por_SuscripcionService
    {
        Estatus_por_Suscripcion GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_por_Suscripcion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_por_Suscripcion> SelAllComplete(bool ConRelaciones = false);
        Estatus_por_SuscripcionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// The filter is mandatory here, with no default, unlike the listing methods above it.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Estatus_por_Suscripcion entity);
        int Update(Estatus_por_Suscripcion entity);
        int Update_Datos_Generales(Estatus_por_Suscripcion entity);
        bool Delete(int Key);
    }

    public class Estatus_por_SuscripcionService : BaseService<Estatus_por_Suscripcion, int>, IEstatus_por_SuscripcionService
    {
        public Estatus_por_SuscripcionService(IRepository<Estatus_por_Suscripcion> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps the page from Pagina in the model's Estatus_por_Suscripcions list. Class-typed
        /// callers must pass where and order, since only the interface gives them empty defaults.
        /// </summary>
        public Estatus_por_SuscripcionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_por_SuscripcionPagingModel { Estatus_por_Suscripcions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
