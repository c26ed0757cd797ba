/*
 * Tipo_Workflow_Especialistas data is accessed by int key.
 * BaseService<Tipo_Workflow_Especialistas, int> provides GetByKey, SelAll, SelAllComplete,
 * ListaSelAllCount, Insert, Update, Update_Datos_Generales and Delete, and this class contributes
 * only ListaSelAll.
 */
namespace Zalrimex.Services.Tipo_Workflow_Especialistas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_Workflow_Especialistas;
    using Zalrimex.Core.Data;

    public interface ITipo_Workflow_EspecialistasService
    {
        Tipo_Workflow_Especialistas GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_Workflow_Especialistas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_Workflow_Especialistas> SelAllComplete(bool ConRelaciones = false);
        Tipo_Workflow_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_Workflow_Especialistas entity);
        int Update(Tipo_Workflow_Especialistas entity);
        int Update_Datos_Generales(Tipo_Workflow_Especialistas entity);
        bool Delete(int Key);
    }

    public class Tipo_Workflow_EspecialistasService : BaseService<Tipo_Workflow_Especialistas, int>, ITipo_Workflow_EspecialistasService
    {
        /// <summary>
        /// Passes the repository to the base class, and this type holds no fields of its own.
        /// </summary>
        public Tipo_Workflow_EspecialistasService(IRepository<Tipo_Workflow_Especialistas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps Pagina's page in a new model. With startRowIndex 20 and maximumRows 10, those
        /// exact values reach Pagina, which decides which rows they select.
        /// </summary>
        public Tipo_Workflow_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_Workflow_EspecialistasPagingModel { Tipo_Workflow_Especialistass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
