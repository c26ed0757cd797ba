/*
 * Serves Spartan_Function_Type records keyed by short, without Delete. Only ListaSelAll is written
 * here: it passes startRowIndex, maximumRows, where and order to the inherited Pagina unchanged
 * and wraps the returned list; everything else comes from BaseService.
 */
namespace Zalrimex.Services.Spartan_Function_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Function_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Function_TypeService
    {
        Spartan_Function_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Function_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Function_Type> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Callers going through this interface may omit where and order, which then arrive as "".
        /// </summary>
        Spartan_Function_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Function_Type entity);
        int Update(Spartan_Function_Type entity);
    }

    public class Spartan_Function_TypeService : BaseService<Spartan_Function_Type, short>, ISpartan_Function_TypeService
    {
        public Spartan_Function_TypeService(IRepository<Spartan_Function_Type> repository) : base(repository)
        {
        }

        public Spartan_Function_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Function_TypePagingModel { Spartan_Function_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
