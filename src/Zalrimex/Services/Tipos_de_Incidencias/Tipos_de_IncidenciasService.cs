/*
 * Serves Tipos_de_Incidencias records, keyed by int, through ITipos_de_IncidenciasService. The
 * class adds only ListaSelAll. BaseService<Tipos_de_Incidencias, int> covers every other member
 * over the injected repository.
 */
namespace Zalrimex.Services.Tipos_de_Incidencias
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipos_de_Incidencias;
    using Zalrimex.Core.Data;

    public interface ITipos_de_IncidenciasService
    {
        Tipos_de_Incidencias GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipos_de_Incidencias> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipos_de_Incidencias> SelAllComplete(bool ConRelaciones = false);
        Tipos_de_IncidenciasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipos_de_Incidencias entity);
        int Update(Tipos_de_Incidencias entity);
        int Update_Datos_Generales(Tipos_de_Incidencias entity);
        bool Delete(int Key);
    }

    public class Tipos_de_IncidenciasService : BaseService<Tipos_de_Incidencias, int>, ITipos_de_IncidenciasService
    {
        /// <summary>
        /// Keeps no fields; the base owns the repository.
        /// </summary>
        public Tipos_de_IncidenciasService(IRepository<Tipos_de_Incidencias> repository) : base(repository)
        {
        }

        /// <summary>
        /// Where and order are defaulted only on the interface, so a call typed as this class must
        /// pass them. The returned model sets only Tipos_de_Incidenciass, from Pagina.
        /// </summary>
        public Tipos_de_IncidenciasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipos_de_IncidenciasPagingModel { Tipos_de_Incidenciass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
