/*
 * Manages Spartan_Traduction_Object records keyed by an int through BaseService and the injected
 * repository, exposing lookup, listing, counting, insert, update, delete and paging. The only
 * local behaviour is wrapping an inherited page in Spartan_Traduction_ObjectPagingModel.
 */
namespace Zalrimex.Services.Spartan_Traduction_Object
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Traduction_Object;
    using Zalrimex.Core.Data;

    public interface ISpartan_Traduction_ObjectService
    {
        Spartan_Traduction_Object GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Traduction_Object> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Traduction_Object> SelAllComplete(bool ConRelaciones = false);
        Spartan_Traduction_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Traduction_Object entity);
        int Update(Spartan_Traduction_Object entity);
        bool Delete(int Key);
    }

    public class Spartan_Traduction_ObjectService : BaseService<Spartan_Traduction_Object, int>, ISpartan_Traduction_ObjectService
    {
        public Spartan_Traduction_ObjectService(IRepository<Spartan_Traduction_Object> repository) : base(repository)
        {
        }

        /// <summary>
        /// No defaults appear here, so a direct call needs all four arguments; the interface
        /// version supplies empty where and order.
        /// </summary>
        public Spartan_Traduction_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Traduction_ObjectPagingModel { Spartan_Traduction_Objects = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
