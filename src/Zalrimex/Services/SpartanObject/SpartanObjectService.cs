/*
 * Serves SpartanObject records through ISpartanObjectService, covering key lookup, lists, a count,
 * insert, update and delete. BaseService<SpartanObject, int> implements all of these over the
 * injected repository. The class adds only ListaSelAll, which wraps Pagina's result in a
 * SpartanObjectPagingModel.
 */
namespace Zalrimex.Services.SpartanObject
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.SpartanObject;
    using Zalrimex.Core.Data;

    public interface ISpartanObjectService
    {
        SpartanObject GetByKey(int Key, bool ConRelaciones = false);
        IList<SpartanObject> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<SpartanObject> SelAllComplete(bool ConRelaciones = false);
        SpartanObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// The count takes a where clause with no default, so callers pass one every time, even an
        /// empty one.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(SpartanObject entity);
        int Update(SpartanObject entity);
        bool Delete(int Key);
    }

    public class SpartanObjectService : BaseService<SpartanObject, int>, ISpartanObjectService
    {
        public SpartanObjectService(IRepository<SpartanObject> repository) : base(repository)
        {
        }

        /// <summary>
        /// The arguments are forwarded to Pagina unchanged. A direct call must give where and
        /// order, because this signature has no defaults.
        /// </summary>
        public SpartanObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new SpartanObjectPagingModel { SpartanObjects = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
