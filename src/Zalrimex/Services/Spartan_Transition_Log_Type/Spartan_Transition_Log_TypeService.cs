/*
 * Service for Spartan_Transition_Log_Type rows whose key is a short, with lookup, listing, paging,
 * insert and update and no delete. Apart from the constructor and ListaSelAll, the interface is
 * fulfilled by members inherited from BaseService<Spartan_Transition_Log_Type, short>. The key
 * type limits GetByKey to values up to 32767, while ListaSelAll still takes int row positions.
 */
namespace Zalrimex.Services.Spartan_Transition_Log_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Transition_Log_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Transition_Log_TypeService
    {
        Spartan_Transition_Log_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Transition_Log_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Transition_Log_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Transition_Log_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Transition_Log_Type entity);
        int Update(Spartan_Transition_Log_Type entity);
    }

    public class Spartan_Transition_Log_TypeService : BaseService<Spartan_Transition_Log_Type, short>, ISpartan_Transition_Log_TypeService
    {
        public Spartan_Transition_Log_TypeService(IRepository<Spartan_Transition_Log_Type> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps Pagina's result in a new model on each call; the initializer sets only the row
        /// list.
        /// </summary>
        public Spartan_Transition_Log_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Transition_Log_TypePagingModel { Spartan_Transition_Log_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
