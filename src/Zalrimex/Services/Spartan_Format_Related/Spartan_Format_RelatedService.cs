/*
 * Wraps access to Spartan_Format_Related records keyed by int, with reads, writes and Delete
 * inherited from BaseService. ListaSelAll is the only member written here: it forwards
 * startRowIndex, maximumRows, where and order to Pagina and returns the list inside a
 * Spartan_Format_RelatedPagingModel.
 */
namespace Zalrimex.Services.Spartan_Format_Related
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Format_Related;
    using Zalrimex.Core.Data;

    public interface ISpartan_Format_RelatedService
    {
        Spartan_Format_Related GetByKey(int Key, bool ConRelaciones = false);
        /// <summary>
        /// ConRelaciones defaults to false and where and order to "", so SelAll() with no arguments
        /// is the same call as SelAll(false, "", "").
        /// </summary>
        IList<Spartan_Format_Related> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Format_Related> SelAllComplete(bool ConRelaciones = false);
        Spartan_Format_RelatedPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Format_Related entity);
        int Update(Spartan_Format_Related entity);
        bool Delete(int Key);
    }

    public class Spartan_Format_RelatedService : BaseService<Spartan_Format_Related, int>, ISpartan_Format_RelatedService
    {
        public Spartan_Format_RelatedService(IRepository<Spartan_Format_Related> repository) : base(repository)
        {
        }

        public Spartan_Format_RelatedPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Format_RelatedPagingModel { Spartan_Format_Relateds = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
