/*
 * Service for Tipo_Paciente with an int key. Alongside the usual members, its interface declares a
 * second SelAll overload taking only where and order, and BaseService supplies every member except
 * ListaSelAll.
 */
namespace Zalrimex.Services.Tipo_Paciente
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_Paciente;
    using Zalrimex.Core.Data;

    public interface ITipo_PacienteService
    {
        Tipo_Paciente GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_Paciente> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// SelAll("a", "b") binds to this overload because a string cannot convert to the other
        /// overload's bool first parameter. SelAll() with no arguments picks the bool overload,
        /// since this one needs both strings.
        /// </summary>
        IList<Tipo_Paciente> SelAll(string where, string order);
        IList<Tipo_Paciente> SelAllComplete(bool ConRelaciones = false);
        Tipo_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_Paciente entity);
        int Update(Tipo_Paciente entity);
        int Update_Datos_Generales(Tipo_Paciente entity);
        bool Delete(int Key);
    }

    public class Tipo_PacienteService : BaseService<Tipo_Paciente, int>, ITipo_PacienteService
    {
        public Tipo_PacienteService(IRepository<Tipo_Paciente> repository) : base(repository)
        {
        }

        public Tipo_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Wraps Pagina's rows in a new Tipo_PacientePagingModel.
            return new Tipo_PacientePagingModel { Tipo_Pacientes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
