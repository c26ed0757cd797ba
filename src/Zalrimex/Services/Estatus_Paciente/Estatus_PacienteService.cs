/*
 * Handles Estatus_Paciente records keyed by int. The class forwards its repository to BaseService
 * and defines only ListaSelAll, so all other members of the interface come from the base class.
 */
namespace Zalrimex.Services.Estatus_Paciente
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Paciente;
    using Zalrimex.Core.Data;

    public interface IEstatus_PacienteService
    {
        Estatus_Paciente GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Paciente> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Paciente> SelAllComplete(bool ConRelaciones = false);
        Estatus_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estatus_Paciente entity);
        int Update(Estatus_Paciente entity);
        int Update_Datos_Generales(Estatus_Paciente entity);
        bool Delete(int Key);
    }

    public class Estatus_PacienteService : BaseService<Estatus_Paciente, int>, IEstatus_PacienteService
    {
        public Estatus_PacienteService(IRepository<Estatus_Paciente> repository) : base(repository)
        {
        }

        /// <summary>
        /// Fills the model's Estatus_Pacientes list with the rows Pagina returns. Omitting where
        /// and order works only through the interface, where they default to empty strings.
        /// </summary>
        public Estatus_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_PacientePagingModel { Estatus_Pacientes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
