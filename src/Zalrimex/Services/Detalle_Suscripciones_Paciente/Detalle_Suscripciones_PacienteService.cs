/*
 * Serves Detalle_Suscripciones_Paciente records: reads by int key, full and filtered lists, a
 * paged model, a filtered count, insert, two kinds of update, and delete. Every member but the
 * paged listing is inherited from BaseService; ListaSelAll alone is written here.
 */
namespace Zalrimex.Services.Detalle_Suscripciones_Paciente
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Suscripciones_Paciente;
    using Zalrimex.Core.Data;

    public interface IDetalle_Suscripciones_PacienteService
    {
        Detalle_Suscripciones_Paciente GetByKey(int Key, bool ConRelaciones = false);
        /// <summary>
        /// Called with no arguments, this uses ConRelaciones = false and empty where and order
        /// strings.
        /// </summary>
        IList<Detalle_Suscripciones_Paciente> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Suscripciones_Paciente> SelAllComplete(bool ConRelaciones = false);
        Detalle_Suscripciones_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Suscripciones_Paciente entity);
        int Update(Detalle_Suscripciones_Paciente entity);
        int Update_Datos_Generales(Detalle_Suscripciones_Paciente entity);
        bool Delete(int Key);
    }

    public class Detalle_Suscripciones_PacienteService : BaseService<Detalle_Suscripciones_Paciente, int>, IDetalle_Suscripciones_PacienteService
    {
        public Detalle_Suscripciones_PacienteService(IRepository<Detalle_Suscripciones_Paciente> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns a fresh paging model each time, with only Detalle_Suscripciones_Pacientes set.
        /// </summary>
        public Detalle_Suscripciones_PacientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Suscripciones_PacientePagingModel { Detalle_Suscripciones_Pacientes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
