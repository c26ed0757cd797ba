/*
 * Serves Spartan_BR_Action_Classification records, keyed by short.
 * BaseService<Spartan_BR_Action_Classification, short> implements the key lookup, lists, count,
 * insert, update and delete over the injected repository. The class contributes only ListaSelAll,
 * which wraps the inherited page in a paging model.
 */
namespace Zalrimex.Services.Spartan_BR_Action_Classification
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Action_Classification;
    using Zalrimex.Core.Data;

    public interface ISpartan_BR_Action_ClassificationService
    {
        /// <summary>
        /// The key must fit in a short, from -32768 to 32767, so an int value needs an explicit
        /// cast before the call.
        /// </summary>
        Spartan_BR_Action_Classification GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_BR_Action_Classification> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Action_Classification> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Action_ClassificationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Action_Classification entity);
        int Update(Spartan_BR_Action_Classification entity);
        bool Delete(short Key);
    }

    /// <summary>
    /// The short type argument ties the inherited GetByKey and Delete to the short keys that the
    /// interface declares.
    /// </summary>
    public class Spartan_BR_Action_ClassificationService : BaseService<Spartan_BR_Action_Classification, short>, ISpartan_BR_Action_ClassificationService
    {
        public Spartan_BR_Action_ClassificationService(IRepository<Spartan_BR_Action_Classification> repository) : base(repository)
        {
        }

        /// <summary>
        /// The start index and page size stay int. All four values reach Pagina unchanged, and a
        /// direct call must supply where and order itself.
        /// </summary>
        public Spartan_BR_Action_ClassificationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_BR_Action_ClassificationPagingModel { Spartan_BR_Action_Classifications = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
