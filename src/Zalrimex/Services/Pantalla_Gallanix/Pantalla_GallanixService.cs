/*
 * Provides CRUD, listing, counting and paging for one int-keyed entity, almost entirely inherited
 * from BaseService. The constructor forwards the repository to the base. ListaSelAll passes its
 * four arguments to the inherited Pagina and wraps the result.
 */
namespace Zalrimex.Services.Pantalla_Gallanix
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Pantalla_Gallanix;
    using Zalrimex.Core.Data;

    public interface IPantalla_GallanixService
    {
        Pantalla_Gallanix GetByKey(int Key, bool ConRelaciones = false);
        IList<Pantalla_Gallanix> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Pantalla_Gallanix> SelAllComplete(bool ConRelaciones = false);
        Pantalla_GallanixPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Pantalla_Gallanix entity);
        int Update(Pantalla_Gallanix entity);
        int Update_Datos_Generales(Pantalla_Gallanix entity);
        bool Delete(int Key);
    }

    public class Pantalla_GallanixService : BaseService<Pantalla_Gallanix, int>, IPantalla_GallanixService
    {
        public Pantalla_GallanixService(IRepository<Pantalla_Gallanix> repository) : base(repository)
        {
        }

        /// <summary>
        /// Values are forwarded unchanged. For example, ListaSelAll(30, 15, "", "") gives Pagina
        /// 30, 15 and two empty strings.
        /// </summary>
        public Pantalla_GallanixPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Pantalla_GallanixPagingModel { Pantalla_Gallanixs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
