/*
 * Handles Spartan_Object records keyed by int. Lookup, listing, counting, insert and update are
 * inherited from BaseService<Spartan_Object, int>. ListaSelAll turns the rows Pagina returns into
 * a Spartan_ObjectPagingModel for paged listings.
 */
namespace Zalrimex.Services.Spartan_Object
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Object;
    using Zalrimex.Core.Data;

    public interface ISpartan_ObjectService
    {
        Spartan_Object GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Object> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Object> SelAllComplete(bool ConRelaciones = false);
        Spartan_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Object entity);
        int Update(Spartan_Object entity);
    }

    public class Spartan_ObjectService : BaseService<Spartan_Object, int>, ISpartan_ObjectService
    {
        public Spartan_ObjectService(IRepository<Spartan_Object> repository) : base(repository)
        {
        }

        /// <summary>
        /// Defaults for where and order apply only when this method is called through
        /// ISpartan_ObjectService. Calls on the class type must pass both strings.
        /// </summary>
        public Spartan_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_ObjectPagingModel { Spartan_Objects = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
