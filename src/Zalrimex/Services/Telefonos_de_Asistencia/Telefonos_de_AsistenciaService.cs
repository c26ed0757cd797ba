/*
 * Telefonos_de_Asistencia records are managed by int key. The interface names the operations, and
 * BaseService<Telefonos_de_Asistencia, int> implements all of them except the paging wrapper added
 * here.
 */
namespace Zalrimex.Services.Telefonos_de_Asistencia
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Telefonos_de_Asistencia;
    using Zalrimex.Core.Data;

    public interface ITelefonos_de_AsistenciaService
    {
        Telefonos_de_Asistencia GetByKey(int Key, bool ConRelaciones = false);
        IList<Telefonos_de_Asistencia> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Telefonos_de_Asistencia> SelAllComplete(bool ConRelaciones = false);
        Telefonos_de_AsistenciaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Telefonos_de_Asistencia entity);
        int Update(Telefonos_de_Asistencia entity);
        /// <summary>
        /// Update_Datos_Generales is declared alongside Update and is satisfied by the base class,
        /// as are Insert and Delete.
        /// </summary>
        int Update_Datos_Generales(Telefonos_de_Asistencia entity);
        bool Delete(int Key);
    }

    public class Telefonos_de_AsistenciaService : BaseService<Telefonos_de_Asistencia, int>, ITelefonos_de_AsistenciaService
    {
        public Telefonos_de_AsistenciaService(IRepository<Telefonos_de_Asistencia> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns a new Telefonos_de_AsistenciaPagingModel holding Pagina's rows. startRowIndex,
        /// maximumRows, where and order reach Pagina unchanged.
        /// </summary>
        public Telefonos_de_AsistenciaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Telefonos_de_AsistenciaPagingModel { Telefonos_de_Asistencias = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
