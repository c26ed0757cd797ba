/*
 * Serves Spartan_Attribute_Control_Type records, keyed by short rather than int. Key lookup,
 * lists, the count and the write members are inherited from
 * BaseService<Spartan_Attribute_Control_Type, short>. The class adds only ListaSelAll, which wraps
 * Pagina's result in a paging model.
 */
namespace Zalrimex.Services.Spartan_Attribute_Control_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Attribute_Control_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Attribute_Control_TypeService
    {
        /// <summary>
        /// The key is a short, so an int value must be cast explicitly before the call. A value
        /// above 32767 cannot be passed.
        /// </summary>
        Spartan_Attribute_Control_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Attribute_Control_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Attribute_Control_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Attribute_Control_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Attribute_Control_Type entity);
        int Update(Spartan_Attribute_Control_Type entity);
        bool Delete(short Key);
    }

    /// <summary>
    /// The short type argument must agree with the short keys on GetByKey and Delete, because the
    /// base class supplies those members.
    /// </summary>
    public class Spartan_Attribute_Control_TypeService : BaseService<Spartan_Attribute_Control_Type, short>, ISpartan_Attribute_Control_TypeService
    {
        public Spartan_Attribute_Control_TypeService(IRepository<Spartan_Attribute_Control_Type> repository) : base(repository)
        {
        }

        /// <summary>
        /// The paging indexes here are int even though the keys are short. The four arguments pass
        /// to Pagina unchanged.
        /// </summary>
        public Spartan_Attribute_Control_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Attribute_Control_TypePagingModel { Spartan_Attribute_Control_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
