/*
 * Exposes get, list, count, paging, insert, update and delete for MS_Beneficiarios_Suscripcion via
 * IMS_Beneficiarios_SuscripcionService. Only the paging wrapper is written here, and the rest must
 * be inherited public members of BaseService<MS_Beneficiarios_Suscripcion, int>.
 */
namespace Zalrimex.Services.MS_Beneficiarios_Suscripcion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Beneficiarios_Suscripcion;
    using Zalrimex.Core.Data;

    public interface IMS_Beneficiarios_SuscripcionService
    {
        MS_Beneficiarios_Suscripcion GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Beneficiarios_Suscripcion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Beneficiarios_Suscripcion> SelAllComplete(bool ConRelaciones = false);
        MS_Beneficiarios_SuscripcionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Beneficiarios_Suscripcion entity);
        int Update(MS_Beneficiarios_Suscripcion entity);
        int Update_Datos_Generales(MS_Beneficiarios_Suscripcion entity);
        bool Delete(int Key);
    }

    public class MS_Beneficiarios_SuscripcionService : BaseService<MS_Beneficiarios_Suscripcion, int>, IMS_Beneficiarios_SuscripcionService
    {
        /// <summary>
        /// The repository is given to the base class, which owns it.
        /// </summary>
        public MS_Beneficiarios_SuscripcionService(IRepository<MS_Beneficiarios_Suscripcion> repository) : base(repository)
        {
        }

        /// <summary>
        /// Each call creates a new model holding Pagina's result for the four unchanged arguments.
        /// On this class, where and order have no defaults, unlike on the interface.
        /// </summary>
        public MS_Beneficiarios_SuscripcionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Beneficiarios_SuscripcionPagingModel { MS_Beneficiarios_Suscripcions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
