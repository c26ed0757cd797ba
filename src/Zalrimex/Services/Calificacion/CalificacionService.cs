/*
 * Serves the Calificacion catalog. CalificacionService inherits nearly the whole
 * ICalificacionService contract from BaseService<Calificacion, int>, which delegates to
 * IRepository<Calificacion>, and it implements ListaSelAll by wrapping one page in a
 * CalificacionPagingModel.
 */
namespace Zalrimex.Services.Calificacion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Calificacion;
    using Zalrimex.Core.Data;

    public interface ICalificacionService
    {
        /// <summary>
        /// Bound to BaseService.GetByKey(TKey, bool) with TKey int. The key is boxed to object when
        /// it reaches IRepository.GetByKey.
        /// </summary>
        Calificacion GetByKey(int Key, bool ConRelaciones = false);
        IList<Calificacion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Calificacion> SelAllComplete(bool ConRelaciones = false);
        CalificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Calificacion entity);
        int Update(Calificacion entity);
        int Update_Datos_Generales(Calificacion entity);
        bool Delete(int Key);
    }

    public class CalificacionService : BaseService<Calificacion, int>, ICalificacionService
    {
        public CalificacionService(IRepository<Calificacion> repository) : base(repository)
        {
        }

        public CalificacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Fills only the list property, with the page copy from Pagina.
            return new CalificacionPagingModel { Calificacions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
