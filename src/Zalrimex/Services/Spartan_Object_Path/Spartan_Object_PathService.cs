/*
 * Serves Spartan_Object_Path records keyed by int. Lookup, listing, counting, insert and update
 * are inherited from BaseService<Spartan_Object_Path, int>. ListaSelAll adds paging by wrapping
 * the rows from Pagina in a Spartan_Object_PathPagingModel.
 */
namespace Zalrimex.Services.Spartan_Object_Path
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Object_Path;
    using Zalrimex.Core.Data;

    public interface ISpartan_Object_PathService
    {
        Spartan_Object_Path GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Object_Path> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Object_Path> SelAllComplete(bool ConRelaciones = false);
        Spartan_Object_PathPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Object_Path entity);
        int Update(Spartan_Object_Path entity);
    }

    public class Spartan_Object_PathService : BaseService<Spartan_Object_Path, int>, ISpartan_Object_PathService
    {
        public Spartan_Object_PathService(IRepository<Spartan_Object_Path> repository) : base(repository)
        {
        }

        /// <summary>
        /// where and order have no defaults on this class. Only callers typed as
        /// ISpartan_Object_PathService may omit them.
        /// </summary>
        public Spartan_Object_PathPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Object_PathPagingModel { Spartan_Object_Paths = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
