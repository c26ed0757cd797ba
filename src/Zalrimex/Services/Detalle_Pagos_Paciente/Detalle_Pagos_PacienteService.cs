/*
 * Handles Detalle_Pagos_Paciente records through BaseService and an injected repository. Only
 * ListaSelAll is written here, and it wraps the inherited Pagina result in a paging model.
 */
namespace Zalrimex.Services.Detalle_Pagos_Paciente
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Pagos_Paciente;
    using Zalrimex.Core.Data;

    public interface IDetalle_Pagos_PacienteService
    {
        Detalle_Pagos_Paciente GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Pagos_Paciente> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Pagos_Paciente> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These parameter names (pagina, itemXPagina, ordenadoPor) differ from the class's
        /// (startRowIndex, maximumRows, order). C# binds named arguments by the static type called
        /// through, so the same call must be spelled differently via the interface and via the
        /// class.
        /// </summary>
        Detalle_Pagos_PacientePagingModel ListaSelAll(int pagina, int itemXPagina, string where = "", string ordenadoPor = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Pagos_Paciente entity);
        int Update(Detalle_Pagos_Paciente entity);
        int Update_Datos_Generales(Detalle_Pagos_Paciente entity);
        bool Delete(int Key);
    }

    public class Detalle_Pagos_PacienteService : BaseService<Detalle_Pagos_Paciente, int>, IDetalle_Pagos_PacienteService
    {
        public Detalle_Pagos_PacienteService(IRepository<Detalle_Pagos_Paciente> repository) : base(repository)
        {
        }

        public Detalle_Pagos_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Pagos_PacientePagingModel { Detalle_Pagos_Pacientes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
