/*
 * Supports reading, listing, counting, inserting, updating and paging of Spartan_Token_Type rows
 * keyed by a short. BaseService, given the repository in the constructor, provides all of this
 * except the paging wrapper. No delete operation is declared.
 */
namespace Zalrimex.Services.Spartan_Token_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Token_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Token_TypeService
    {
        Spartan_Token_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Token_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Token_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Token_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Token_Type entity);
        int Update(Spartan_Token_Type entity);
    }

    public class Spartan_Token_TypeService : BaseService<Spartan_Token_Type, short>, ISpartan_Token_TypeService
    {
        public Spartan_Token_TypeService(IRepository<Spartan_Token_Type> repository) : base(repository)
        {
        }

        /// <summary>
        /// The arguments are forwarded unchanged, and the inherited page becomes the list property
        /// of the paging model.
        /// </summary>
        public Spartan_Token_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Token_TypePagingModel { Spartan_Token_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
