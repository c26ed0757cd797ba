/*
 * Service for Spartan_User_Alert_Type rows keyed by short, with lookup, listing, paging, insert
 * and update and no delete on the interface. Beyond its constructor and ListaSelAll, the class
 * relies on BaseService<Spartan_User_Alert_Type, short> for every interface member.
 * ListaSelAllCount receives only the where filter, so the count does not depend on any order.
 */
namespace Zalrimex.Services.Spartan_User_Alert_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_User_Alert_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_Alert_TypeService
    {
        Spartan_User_Alert_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_User_Alert_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User_Alert_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_Alert_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Alert_Type entity);
        int Update(Spartan_User_Alert_Type entity);
    }

    public class Spartan_User_Alert_TypeService : BaseService<Spartan_User_Alert_Type, short>, ISpartan_User_Alert_TypeService
    {
        public Spartan_User_Alert_TypeService(IRepository<Spartan_User_Alert_Type> repository) : base(repository)
        {
        }

        /// <summary>
        /// Each call builds a new paging model that holds just Pagina's result.
        /// </summary>
        public Spartan_User_Alert_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_Alert_TypePagingModel { Spartan_User_Alert_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
