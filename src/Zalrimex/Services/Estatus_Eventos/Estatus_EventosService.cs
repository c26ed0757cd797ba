/*
 * Serves Estatus_Eventos records keyed by int. The class passes its repository to BaseService and
 * adds only ListaSelAll, so every other interface member is met by what it inherits from that
 * base.
 */
namespace Zalrimex.Services.Estatus_Eventos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Eventos;
    using Zalrimex.Core.Data;

    public interface IEstatus_EventosService
    {
        Estatus_Eventos GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Eventos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Eventos> SelAllComplete(bool ConRelaciones = false);
        Estatus_EventosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estatus_Eventos entity);
        int Update(Estatus_Eventos entity);
        int Update_Datos_Generales(Estatus_Eventos entity);
        bool Delete(int Key);
    }

    public class Estatus_EventosService : BaseService<Estatus_Eventos, int>, IEstatus_EventosService
    {
        public Estatus_EventosService(IRepository<Estatus_Eventos> repository) : base(repository)
        {
        }

        /// <summary>
        /// Puts the rows from the inherited Pagina into the model's Estatus_Eventoss list. The
        /// empty defaults for where and order apply only to calls made through the interface,
        /// because this signature declares none.
        /// </summary>
        public Estatus_EventosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_EventosPagingModel { Estatus_Eventoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
