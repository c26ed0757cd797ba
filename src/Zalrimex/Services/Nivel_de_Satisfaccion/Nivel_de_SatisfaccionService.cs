/*
 * Exposes CRUD, listing and paging for one entity keyed by int, inherited from BaseService apart
 * from ListaSelAll. ListaSelAll passes its paging, filter and order arguments to the inherited
 * Pagina and wraps the page returned.
 */
namespace Zalrimex.Services.Nivel_de_Satisfaccion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Nivel_de_Satisfaccion;
    using Zalrimex.Core.Data;

    public interface INivel_de_SatisfaccionService
    {
        /// <summary>
        /// Key is an int, matching the key type the class gives BaseService. ConRelaciones is false
        /// when left out.
        /// </summary>
        Nivel_de_Satisfaccion GetByKey(int Key, bool ConRelaciones = false);
        IList<Nivel_de_Satisfaccion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Nivel_de_Satisfaccion> SelAllComplete(bool ConRelaciones = false);
        Nivel_de_SatisfaccionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Nivel_de_Satisfaccion entity);
        int Update(Nivel_de_Satisfaccion entity);
        int Update_Datos_Generales(Nivel_de_Satisfaccion entity);
        bool Delete(int Key);
    }

    public class Nivel_de_SatisfaccionService : BaseService<Nivel_de_Satisfaccion, int>, INivel_de_SatisfaccionService
    {
        public Nivel_de_SatisfaccionService(IRepository<Nivel_de_Satisfaccion> repository) : base(repository)
        {
        }

        public Nivel_de_SatisfaccionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Nivel_de_SatisfaccionPagingModel { Nivel_de_Satisfaccions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
