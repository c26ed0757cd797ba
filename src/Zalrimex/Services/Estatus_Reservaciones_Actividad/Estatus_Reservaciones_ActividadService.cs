/*
 * Provides Estatus_Reservaciones_Actividad records keyed by int. The class passes its repository
 * to BaseService and adds only ListaSelAll, so every other member of the interface is met by
 * inherited members.
 */
namespace Zalrimex.Services.Estatus_Reservaciones_Actividad
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Reservaciones_Actividad;
    using Zalrimex.Core.Data;

    public interface IEstatus_Reservaciones_ActividadService
    {
        Estatus_Reservaciones_Actividad GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Reservaciones_Actividad> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Reservaciones_Actividad> SelAllComplete(bool ConRelaciones = false);
        Estatus_Reservaciones_ActividadPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// The filter has no default here, unlike SelAll and ListaSelAll, so every caller passes a
        /// where string.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Estatus_Reservaciones_Actividad entity);
        int Update(Estatus_Reservaciones_Actividad entity);
        int Update_Datos_Generales(Estatus_Reservaciones_Actividad entity);
        bool Delete(int Key);
    }

    public class Estatus_Reservaciones_ActividadService : BaseService<Estatus_Reservaciones_Actividad, int>, IEstatus_Reservaciones_ActividadService
    {
        public Estatus_Reservaciones_ActividadService(IRepository<Estatus_Reservaciones_Actividad> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns the rows from Pagina inside the model's Estatus_Reservaciones_Actividads list. A
        /// caller typed as this class must give where and order explicitly, because only the
        /// interface declares empty defaults.
        /// </summary>
        public Estatus_Reservaciones_ActividadPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_Reservaciones_ActividadPagingModel { Estatus_Reservaciones_Actividads = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
