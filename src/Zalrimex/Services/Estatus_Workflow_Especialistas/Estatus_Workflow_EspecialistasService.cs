/*
 * Serves Estatus_Workflow_Especialistas records keyed by int. The class forwards its repository to
 * BaseService and defines only ListaSelAll; the other interface members, from GetByKey to Delete,
 * are inherited.
 */
namespace Zalrimex.Services.Estatus_Workflow_Especialistas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Workflow_Especialistas;
    using Zalrimex.Core.Data;

    public interface IEstatus_Workflow_EspecialistasService
    {
        Estatus_Workflow_Especialistas GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Workflow_Especialistas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Workflow_Especialistas> SelAllComplete(bool ConRelaciones = false);
        Estatus_Workflow_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Takes where without a default, unlike the listing methods, so callers always supply the
        /// filter.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Estatus_Workflow_Especialistas entity);
        int Update(Estatus_Workflow_Especialistas entity);
        int Update_Datos_Generales(Estatus_Workflow_Especialistas entity);
        bool Delete(int Key);
    }

    public class Estatus_Workflow_EspecialistasService : BaseService<Estatus_Workflow_Especialistas, int>, IEstatus_Workflow_EspecialistasService
    {
        public Estatus_Workflow_EspecialistasService(IRepository<Estatus_Workflow_Especialistas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Sets the model's Estatus_Workflow_Especialistass list to the page that Pagina returns.
        /// Where and order default to empty only for calls made through the interface.
        /// </summary>
        public Estatus_Workflow_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_Workflow_EspecialistasPagingModel { Estatus_Workflow_Especialistass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
