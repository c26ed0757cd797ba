/*
 * Offers CRUD, listing, counting and paging for one entity keyed by int. BaseService supplies
 * every member except ListaSelAll. The constructor passes its repository to the base, and
 * ListaSelAll wraps the output of the inherited Pagina in a paging model.
 */
namespace Zalrimex.Services.Nombre_del_campo_en_MS
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Nombre_del_campo_en_MS;
    using Zalrimex.Core.Data;

    public interface INombre_del_campo_en_MSService
    {
        Nombre_del_campo_en_MS GetByKey(int Key, bool ConRelaciones = false);
        IList<Nombre_del_campo_en_MS> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Nombre_del_campo_en_MS> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Through this interface, ListaSelAll(start, rows) is enough, because where and order
        /// default to empty strings. The concrete class method requires both.
        /// </summary>
        Nombre_del_campo_en_MSPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Nombre_del_campo_en_MS entity);
        int Update(Nombre_del_campo_en_MS entity);
        int Update_Datos_Generales(Nombre_del_campo_en_MS entity);
        bool Delete(int Key);
    }

    public class Nombre_del_campo_en_MSService : BaseService<Nombre_del_campo_en_MS, int>, INombre_del_campo_en_MSService
    {
        public Nombre_del_campo_en_MSService(IRepository<Nombre_del_campo_en_MS> repository) : base(repository)
        {
        }

        public Nombre_del_campo_en_MSPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Nombre_del_campo_en_MSPagingModel { Nombre_del_campo_en_MSs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
