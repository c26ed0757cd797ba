/*
 * Int-keyed data service for Tiempo_Padecimiento. BaseService carries every operation the
 * interface lists except ListaSelAll, which is defined here.
 */
namespace Zalrimex.Services.Tiempo_Padecimiento
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tiempo_Padecimiento;
    using Zalrimex.Core.Data;

    public interface ITiempo_PadecimientoService
    {
        /// <summary>
        /// GetByKey and Delete take an int, matching the int key type argument given to
        /// BaseService.
        /// </summary>
        Tiempo_Padecimiento GetByKey(int Key, bool ConRelaciones = false);
        IList<Tiempo_Padecimiento> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tiempo_Padecimiento> SelAllComplete(bool ConRelaciones = false);
        Tiempo_PadecimientoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tiempo_Padecimiento entity);
        int Update(Tiempo_Padecimiento entity);
        int Update_Datos_Generales(Tiempo_Padecimiento entity);
        bool Delete(int Key);
    }

    public class Tiempo_PadecimientoService : BaseService<Tiempo_Padecimiento, int>, ITiempo_PadecimientoService
    {
        public Tiempo_PadecimientoService(IRepository<Tiempo_Padecimiento> repository) : base(repository)
        {
        }

        /// <summary>
        /// Forwards the paging arguments to Pagina and stores its result as Tiempo_Padecimientos in
        /// a newly created paging model.
        /// </summary>
        public Tiempo_PadecimientoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tiempo_PadecimientoPagingModel { Tiempo_Padecimientos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
