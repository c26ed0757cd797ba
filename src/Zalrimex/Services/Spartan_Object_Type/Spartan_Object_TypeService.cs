/*
 * Handles Spartan_Object_Type records keyed by short. Apart from paging, all members are inherited
 * from BaseService<Spartan_Object_Type, short>. ListaSelAll wraps the rows Pagina returns in a
 * Spartan_Object_TypePagingModel.
 */
namespace Zalrimex.Services.Spartan_Object_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Object_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Object_TypeService
    {
        /// <summary>
        /// The short key matches the base class's key type. An int argument needs an explicit cast
        /// and must lie within -32768..32767.
        /// </summary>
        Spartan_Object_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Object_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Object_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Object_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Object_Type entity);
        int Update(Spartan_Object_Type entity);
    }

    public class Spartan_Object_TypeService : BaseService<Spartan_Object_Type, short>, ISpartan_Object_TypeService
    {
        public Spartan_Object_TypeService(IRepository<Spartan_Object_Type> repository) : base(repository)
        {
        }

        public Spartan_Object_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Object_TypePagingModel { Spartan_Object_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
