/*
 * Provides Spartan_Layout_Status records keyed by short, with no Delete on the interface. The
 * repository handed to the constructor goes to BaseService, which provides every interface member
 * except ListaSelAll.
 */
namespace Zalrimex.Services.Spartan_Layout_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Layout_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_Layout_StatusService
    {
        Spartan_Layout_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Layout_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Layout_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_Layout_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Layout_Status entity);
        int Update(Spartan_Layout_Status entity);
    }

    public class Spartan_Layout_StatusService : BaseService<Spartan_Layout_Status, short>, ISpartan_Layout_StatusService
    {
        public Spartan_Layout_StatusService(IRepository<Spartan_Layout_Status> repository) : base(repository)
        {
        }

        /// <summary>
        /// Declares no defaults, so only calls through the interface can leave out where and order;
        /// each call builds a fresh Spartan_Layout_StatusPagingModel around Pagina's list.
        /// </summary>
        public Spartan_Layout_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Layout_StatusPagingModel { Spartan_Layout_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
