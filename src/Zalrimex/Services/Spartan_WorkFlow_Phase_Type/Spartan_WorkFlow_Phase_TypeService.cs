/*
 * Spartan_WorkFlow_Phase_Type records are read, paged, counted and written through
 * ISpartan_WorkFlow_Phase_TypeService with a short key. Every operation but ListaSelAll comes from
 * BaseService<Spartan_WorkFlow_Phase_Type, short>, which receives the injected repository.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Phase_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Phase_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_Phase_TypeService
    {
        Spartan_WorkFlow_Phase_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Phase_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Phase_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_Phase_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Phase_Type entity);
        int Update(Spartan_WorkFlow_Phase_Type entity);
        bool Delete(short Key);
    }

    public class Spartan_WorkFlow_Phase_TypeService : BaseService<Spartan_WorkFlow_Phase_Type, short>, ISpartan_WorkFlow_Phase_TypeService
    {
        /// <summary>
        /// The repository is handed straight to the base class, and this class keeps no state of
        /// its own.
        /// </summary>
        public Spartan_WorkFlow_Phase_TypeService(IRepository<Spartan_WorkFlow_Phase_Type> repository) : base(repository)
        {
        }

        /// <summary>
        /// Builds a fresh paging model per call, filling only Spartan_WorkFlow_Phase_Types from
        /// Pagina.
        /// </summary>
        public Spartan_WorkFlow_Phase_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_Phase_TypePagingModel { Spartan_WorkFlow_Phase_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
