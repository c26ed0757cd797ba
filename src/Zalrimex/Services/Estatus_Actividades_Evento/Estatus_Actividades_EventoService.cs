/*
 * Serves Estatus_Actividades_Evento records. A caller builds the class with a repository passed to
 * BaseService keyed by int, which supplies the interface's lookups, lists, count and writes.
 * ListaSelAll here packs one page into a paging model.
 */
namespace Zalrimex.Services.Estatus_Actividades_Evento
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Actividades_Evento;
    using Zalrimex.Core.Data;

    public interface IEstatus_Actividades_EventoService
    {
        Estatus_Actividades_Evento GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Actividades_Evento> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Actividades_Evento> SelAllComplete(bool ConRelaciones = false);
        Estatus_Actividades_EventoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// A caller needing both a page and its count calls ListaSelAll and this method separately,
        /// since ListaSelAll sets only the record list.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Estatus_Actividades_Evento entity);
        int Update(Estatus_Actividades_Evento entity);
        int Update_Datos_Generales(Estatus_Actividades_Evento entity);
        bool Delete(int Key);
    }

    public class Estatus_Actividades_EventoService : BaseService<Estatus_Actividades_Evento, int>, IEstatus_Actividades_EventoService
    {
        public Estatus_Actividades_EventoService(IRepository<Estatus_Actividades_Evento> repository) : base(repository)
        {
        }

        public Estatus_Actividades_EventoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Sets only Estatus_Actividades_Eventos, from the Pagina result.
            return new Estatus_Actividades_EventoPagingModel { Estatus_Actividades_Eventos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
