/*
 * Exposes CRUD, listing, counting and paging for one entity keyed by int. Every interface member
 * but ListaSelAll must come from BaseService. ListaSelAll forwards its arguments to the inherited
 * Pagina and wraps the result in a new paging model.
 */
namespace Zalrimex.Services.Metodos_de_Pago_Paciente
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Metodos_de_Pago_Paciente;
    using Zalrimex.Core.Data;

    public interface IMetodos_de_Pago_PacienteService
    {
        Metodos_de_Pago_Paciente GetByKey(int Key, bool ConRelaciones = false);
        IList<Metodos_de_Pago_Paciente> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Metodos_de_Pago_Paciente> SelAllComplete(bool ConRelaciones = false);
        Metodos_de_Pago_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Metodos_de_Pago_Paciente entity);
        int Update(Metodos_de_Pago_Paciente entity);
        int Update_Datos_Generales(Metodos_de_Pago_Paciente entity);
        bool Delete(int Key);
    }

    public class Metodos_de_Pago_PacienteService : BaseService<Metodos_de_Pago_Paciente, int>, IMetodos_de_Pago_PacienteService
    {
        /// <summary>
        /// The service declares no fields. The repository given here is passed on to BaseService,
        /// which performs all the data work this interface exposes.
        /// </summary>
        public Metodos_de_Pago_PacienteService(IRepository<Metodos_de_Pago_Paciente> repository) : base(repository)
        {
        }

        public Metodos_de_Pago_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Metodos_de_Pago_PacientePagingModel { Metodos_de_Pago_Pacientes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
