/*
 * Serves the Configuracion_del_Paciente catalog. All interface members except ListaSelAll come
 * from BaseService with int keys, which sends each call to
 * IRepository<Configuracion_del_Paciente>, and ListaSelAll wraps one page in the paging model.
 */
namespace Zalrimex.Services.Configuracion_del_Paciente
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Configuracion_del_Paciente;
    using Zalrimex.Core.Data;

    public interface IConfiguracion_del_PacienteService
    {
        Configuracion_del_Paciente GetByKey(int Key, bool ConRelaciones = false);
        IList<Configuracion_del_Paciente> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Configuracion_del_Paciente> SelAllComplete(bool ConRelaciones = false);
        Configuracion_del_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Configuracion_del_Paciente entity);
        int Update(Configuracion_del_Paciente entity);
        int Update_Datos_Generales(Configuracion_del_Paciente entity);
        /// <summary>
        /// BaseService.Delete boxes the int key and returns whatever bool IRepository.Delete
        /// reports.
        /// </summary>
        bool Delete(int Key);
    }

    public class Configuracion_del_PacienteService : BaseService<Configuracion_del_Paciente, int>, IConfiguracion_del_PacienteService
    {
        public Configuracion_del_PacienteService(IRepository<Configuracion_del_Paciente> repository) : base(repository)
        {
        }

        public Configuracion_del_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only the list property of the model is filled, with Pagina's copy of the repository
            // page.
            return new Configuracion_del_PacientePagingModel { Configuracion_del_Pacientes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
