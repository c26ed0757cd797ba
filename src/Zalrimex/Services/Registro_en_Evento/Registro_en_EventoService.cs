/*
 * Serves Registro_en_Evento records. BaseService, keyed by int and built on the injected
 * repository, satisfies every interface member except ListaSelAll, which packages a Pagina page.
 */
namespace Zalrimex.Services.Registro_en_Evento
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Registro_en_Evento;
    using Zalrimex.Core.Data;

    public interface IRegistro_en_EventoService
    {
        Registro_en_Evento GetByKey(int Key, bool ConRelaciones = false);
        IList<Registro_en_Evento> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Registro_en_Evento> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These defaults apply only through the interface, because callers of the concrete class
        /// must pass all four arguments.
        /// </summary>
        Registro_en_EventoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Registro_en_Evento entity);
        int Update(Registro_en_Evento entity);
        int Update_Datos_Generales(Registro_en_Evento entity);
        bool Delete(int Key);
    }

    public class Registro_en_EventoService : BaseService<Registro_en_Evento, int>, IRegistro_en_EventoService
    {
        public Registro_en_EventoService(IRepository<Registro_en_Evento> repository) : base(repository)
        {
        }

        public Registro_en_EventoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The arguments go through unchanged. Only Registro_en_Eventos is set, and the other
            // model properties keep their defaults.
            return new Registro_en_EventoPagingModel { Registro_en_Eventos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
