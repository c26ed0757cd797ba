/*
 * Manages Detalle_de_Maximos_por_Semana_de_Suscripcion records through an interface whose members,
 * apart from the paged listing, resolve to public members inherited from BaseService with an int
 * key. Callers construct the class with a repository, which goes straight to the base constructor,
 * and the class keeps no state of its own.
 */
namespace Zalrimex.Services.Detalle_de_Maximos_por_Semana_de_Suscripcion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_de_Maximos_por_Semana_de_Suscripcion;
    using Zalrimex.Core.Data;

    public interface IDetalle_de_Maximos_por_Semana_de_SuscripcionService
    {
        Detalle_de_Maximos_por_Semana_de_Suscripcion GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_de_Maximos_por_Semana_de_Suscripcion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_de_Maximos_por_Semana_de_Suscripcion> SelAllComplete(bool ConRelaciones = false);
        Detalle_de_Maximos_por_Semana_de_SuscripcionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_de_Maximos_por_Semana_de_Suscripcion entity);
        int Update(Detalle_de_Maximos_por_Semana_de_Suscripcion entity);
        int Update_Datos_Generales(Detalle_de_Maximos_por_Semana_de_Suscripcion entity);
        /// <summary>
        /// Returns a bool, while Insert and both updates return an int; the meaning of each result
        /// is set by the base class.
        /// </summary>
        bool Delete(int Key);
    }

    public class Detalle_de_Maximos_por_Semana_de_SuscripcionService : BaseService<Detalle_de_Maximos_por_Semana_de_Suscripcion, int>, IDetalle_de_Maximos_por_Semana_de_SuscripcionService
    {
        public Detalle_de_Maximos_por_Semana_de_SuscripcionService(IRepository<Detalle_de_Maximos_por_Semana_de_Suscripcion> repository) : base(repository)
        {
        }

        /// <summary>
        /// The returned model holds only the Pagina result, in
        /// Detalle_de_Maximos_por_Semana_de_Suscripcions.
        /// </summary>
        public Detalle_de_Maximos_por_Semana_de_SuscripcionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_de_Maximos_por_Semana_de_SuscripcionPagingModel { Detalle_de_Maximos_por_Semana_de_Suscripcions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
