/*
 * Serves CRUD, listing, counting and paging for one entity keyed by int. The class writes only
 * ListaSelAll; the other interface members must be supplied by BaseService for it to satisfy the
 * interface. The constructor forwards its repository to the base. ListaSelAll forwards its paging
 * and filter arguments to the inherited Pagina and returns them wrapped in a paging model.
 */
namespace Zalrimex.Services.MS_Suscripciones_Codigos_Referidos_Especialista
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Suscripciones_Codigos_Referidos_Especialista;
    using Zalrimex.Core.Data;

    public interface IMS_Suscripciones_Codigos_Referidos_EspecialistaService
    {
        MS_Suscripciones_Codigos_Referidos_Especialista GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Suscripciones_Codigos_Referidos_Especialista> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Suscripciones_Codigos_Referidos_Especialista> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Through this interface, where and order are optional and default to empty strings. The
        /// implementing method declares no defaults, so a call on the concrete class must supply
        /// them explicitly.
        /// </summary>
        MS_Suscripciones_Codigos_Referidos_EspecialistaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Suscripciones_Codigos_Referidos_Especialista entity);
        int Update(MS_Suscripciones_Codigos_Referidos_Especialista entity);
        int Update_Datos_Generales(MS_Suscripciones_Codigos_Referidos_Especialista entity);
        bool Delete(int Key);
    }

    public class MS_Suscripciones_Codigos_Referidos_EspecialistaService : BaseService<MS_Suscripciones_Codigos_Referidos_Especialista, int>, IMS_Suscripciones_Codigos_Referidos_EspecialistaService
    {
        public MS_Suscripciones_Codigos_Referidos_EspecialistaService(IRepository<MS_Suscripciones_Codigos_Referidos_Especialista> repository) : base(repository)
        {
        }

        public MS_Suscripciones_Codigos_Referidos_EspecialistaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Suscripciones_Codigos_Referidos_EspecialistaPagingModel { MS_Suscripciones_Codigos_Referidos_Especialistas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
