/*
 * Serves Spartan_Attribute_Type records through ISpartan_Attribute_TypeService, whose members
 * cover key lookup, lists, a count, insert and update, with no delete.
 * BaseService<Spartan_Attribute_Type, int> implements them over the injected repository. The class
 * adds only ListaSelAll, which wraps Pagina's page in a Spartan_Attribute_TypePagingModel.
 */
namespace Zalrimex.Services.Spartan_Attribute_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Attribute_Type;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Only these seven members are reachable through the interface, and none of them removes a
    /// record.
    /// </summary>
    public interface ISpartan_Attribute_TypeService
    {
        Spartan_Attribute_Type GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Attribute_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Attribute_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Attribute_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Attribute_Type entity);
        int Update(Spartan_Attribute_Type entity);
    }

    public class Spartan_Attribute_TypeService : BaseService<Spartan_Attribute_Type, int>, ISpartan_Attribute_TypeService
    {
        public Spartan_Attribute_TypeService(IRepository<Spartan_Attribute_Type> repository) : base(repository)
        {
        }

        /// <summary>
        /// The arguments are forwarded to Pagina as they are. The "" defaults for where and order
        /// belong only to the interface, so a direct call must state both.
        /// </summary>
        public Spartan_Attribute_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Attribute_TypePagingModel { Spartan_Attribute_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
