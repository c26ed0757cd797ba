/*
 * Provides Spartan_Module_Status records keyed by short through ISpartan_Module_StatusService.
 * Apart from ListaSelAll, every interface member is satisfied by public members inherited from
 * BaseService<Spartan_Module_Status, short>. ListaSelAll hands its four arguments to Pagina and
 * wraps the returned rows in a paging model.
 */
namespace Zalrimex.Services.Spartan_Module_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Module_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_Module_StatusService
    {
        Spartan_Module_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Module_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Module_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_Module_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Module_Status entity);
        int Update(Spartan_Module_Status entity);
    }

    public class Spartan_Module_StatusService : BaseService<Spartan_Module_Status, short>, ISpartan_Module_StatusService
    {
        public Spartan_Module_StatusService(IRepository<Spartan_Module_Status> repository) : base(repository)
        {
        }

        public Spartan_Module_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only Spartan_Module_Statuss is set by this initializer. A total row count is
            // obtained separately through ListaSelAllCount.
            return new Spartan_Module_StatusPagingModel { Spartan_Module_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
