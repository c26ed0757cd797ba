/*
 * Exposes Detalle_Notificaciones_Paciente records. Every interface member except ListaSelAll is
 * inherited from BaseService, which works over the repository passed to the constructor.
 * ListaSelAll sends its range, filter and order arguments to Pagina and returns the list inside a
 * paging model.
 */
namespace Zalrimex.Services.Detalle_Notificaciones_Paciente
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente;
    using Zalrimex.Core.Data;

    public interface IDetalle_Notificaciones_PacienteService
    {
        Detalle_Notificaciones_Paciente GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Notificaciones_Paciente> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Notificaciones_Paciente> SelAllComplete(bool ConRelaciones = false);
        Detalle_Notificaciones_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Counting is separate from ListaSelAll and takes the where filter only.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Detalle_Notificaciones_Paciente entity);
        int Update(Detalle_Notificaciones_Paciente entity);
        int Update_Datos_Generales(Detalle_Notificaciones_Paciente entity);
        bool Delete(int Key);
    }

    public class Detalle_Notificaciones_PacienteService : BaseService<Detalle_Notificaciones_Paciente, int>, IDetalle_Notificaciones_PacienteService
    {
        public Detalle_Notificaciones_PacienteService(IRepository<Detalle_Notificaciones_Paciente> repository) : base(repository)
        {
        }

        /// <summary>
        /// Only the Detalle_Notificaciones_Pacientes property is assigned; the method itself does
        /// no filtering, sorting or slicing.
        /// </summary>
        public Detalle_Notificaciones_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Notificaciones_PacientePagingModel { Detalle_Notificaciones_Pacientes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
