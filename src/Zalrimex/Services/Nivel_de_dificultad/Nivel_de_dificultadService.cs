/*
 * Provides CRUD, listing and paging for one int-keyed entity. Everything except ListaSelAll must
 * be supplied by BaseService. ListaSelAll forwards to the inherited Pagina and places its result
 * in a new paging model.
 */
namespace Zalrimex.Services.Nivel_de_dificultad
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Nivel_de_dificultad;
    using Zalrimex.Core.Data;

    public interface INivel_de_dificultadService
    {
        Nivel_de_dificultad GetByKey(int Key, bool ConRelaciones = false);
        IList<Nivel_de_dificultad> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Nivel_de_dificultad> SelAllComplete(bool ConRelaciones = false);
        Nivel_de_dificultadPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Nivel_de_dificultad entity);
        int Update(Nivel_de_dificultad entity);
        int Update_Datos_Generales(Nivel_de_dificultad entity);
        bool Delete(int Key);
    }

    public class Nivel_de_dificultadService : BaseService<Nivel_de_dificultad, int>, INivel_de_dificultadService
    {
        public Nivel_de_dificultadService(IRepository<Nivel_de_dificultad> repository) : base(repository)
        {
        }

        /// <summary>
        /// No checks are made before forwarding. For example, ListaSelAll(0, 50, "", "") gives
        /// Pagina 0, 50 and two empty strings.
        /// </summary>
        public Nivel_de_dificultadPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Nivel_de_dificultadPagingModel { Nivel_de_dificultads = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
