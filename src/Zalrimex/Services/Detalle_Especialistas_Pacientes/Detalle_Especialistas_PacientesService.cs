/*
 * Exposes Detalle_Especialistas_Pacientes records through a service whose only written member is
 * ListaSelAll. Everything else in the interface is inherited from BaseService, which receives the
 * injected repository. ListaSelAll forwards its four arguments to Pagina and returns the list
 * inside a paging model.
 */
namespace Zalrimex.Services.Detalle_Especialistas_Pacientes
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Especialistas_Pacientes;
    using Zalrimex.Core.Data;

    public interface IDetalle_Especialistas_PacientesService
    {
        Detalle_Especialistas_Pacientes GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Especialistas_Pacientes> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Especialistas_Pacientes> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Through this interface, where and order may be omitted and default to empty strings;
        /// calls on the concrete class must pass them.
        /// </summary>
        Detalle_Especialistas_PacientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Especialistas_Pacientes entity);
        int Update(Detalle_Especialistas_Pacientes entity);
        int Update_Datos_Generales(Detalle_Especialistas_Pacientes entity);
        bool Delete(int Key);
    }

    public class Detalle_Especialistas_PacientesService : BaseService<Detalle_Especialistas_Pacientes, int>, IDetalle_Especialistas_PacientesService
    {
        /// <summary>
        /// The constructor does nothing beyond handing the repository to the base.
        /// </summary>
        public Detalle_Especialistas_PacientesService(IRepository<Detalle_Especialistas_Pacientes> repository) : base(repository)
        {
        }

        public Detalle_Especialistas_PacientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Especialistas_PacientesPagingModel { Detalle_Especialistas_Pacientess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
