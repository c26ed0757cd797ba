/*
 * Service over int-keyed Spartan_Control_Type records offering lookup, listing, paging, counting,
 * insert and update. The interface declares no Delete, so callers holding only this interface
 * cannot remove records through it. Inherited BaseService members supply everything except
 * ListaSelAll.
 */
namespace Zalrimex.Services.Spartan_Control_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Control_Type;
    using Zalrimex.Core.Data;

    /// <summary>
    /// where and order default to empty strings only for calls through this interface.
    /// </summary>
    public interface ISpartan_Control_TypeService
    {
        Spartan_Control_Type GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Control_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Control_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Control_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Control_Type entity);
        int Update(Spartan_Control_Type entity);
    }

    public class Spartan_Control_TypeService : BaseService<Spartan_Control_Type, int>, ISpartan_Control_TypeService
    {
        public Spartan_Control_TypeService(IRepository<Spartan_Control_Type> repository) : base(repository)
        {
        }

        public Spartan_Control_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Sets just Spartan_Control_Types, from Pagina.
            return new Spartan_Control_TypePagingModel { Spartan_Control_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
