/*
 * Gives callers one entry point for Spartan_Module_Object records keyed by int. The interface
 * members other than ListaSelAll (lookup, listing, counting, insert and update) are inherited from
 * BaseService<Spartan_Module_Object, int>. The class itself adds only ListaSelAll, which wraps the
 * rows returned by the inherited Pagina in a paging model.
 */
namespace Zalrimex.Services.Spartan_Module_Object
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Module_Object;
    using Zalrimex.Core.Data;

    public interface ISpartan_Module_ObjectService
    {
        Spartan_Module_Object GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Module_Object> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Module_Object> SelAllComplete(bool ConRelaciones = false);
        Spartan_Module_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Module_Object entity);
        int Update(Spartan_Module_Object entity);
    }

    public class Spartan_Module_ObjectService : BaseService<Spartan_Module_Object, int>, ISpartan_Module_ObjectService
    {
        public Spartan_Module_ObjectService(IRepository<Spartan_Module_Object> repository) : base(repository)
        {
        }

        /// <summary>
        /// The empty-string defaults for where and order are declared only on the interface. A call
        /// made through a variable of this class type must pass all four arguments.
        /// </summary>
        public Spartan_Module_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Module_ObjectPagingModel { Spartan_Module_Objects = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
