/*
 * Provides Estatus_de_Suscripcion records keyed by int. The class passes its repository to
 * BaseService and writes only ListaSelAll, so GetByKey, SelAll, the counts, Insert, both updates
 * and Delete come from the base.
 */
namespace Zalrimex.Services.Estatus_de_Suscripcion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_de_Suscripcion;
    using Zalrimex.Core.Data;

    public interface IEstatus_de_SuscripcionService
    {
        Estatus_de_Suscripcion GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_de_Suscripcion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_de_Suscripcion> SelAllComplete(bool ConRelaciones = false);
        Estatus_de_SuscripcionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estatus_de_Suscripcion entity);
        int Update(Estatus_de_Suscripcion entity);
        int Update_Datos_Generales(Estatus_de_Suscripcion entity);
        bool Delete(int Key);
    }

    public class Estatus_de_SuscripcionService : BaseService<Estatus_de_Suscripcion, int>, IEstatus_de_SuscripcionService
    {
        public Estatus_de_SuscripcionService(IRepository<Estatus_de_Suscripcion> repository) : base(repository)
        {
        }

        /// <summary>
        /// Puts the rows Pagina returns into the model's Estatus_de_Suscripcions list. The empty
        /// defaults for where and order apply only to calls made through the interface, not on the
        /// class type.
        /// </summary>
        public Estatus_de_SuscripcionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_de_SuscripcionPagingModel { Estatus_de_Suscripcions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
