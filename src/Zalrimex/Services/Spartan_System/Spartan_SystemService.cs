/*
 * Reads, lists, counts, inserts, updates and pages Spartan_System records with a short key.
 * Persistence is inherited from BaseService, which is built on the injected repository. The
 * interface exposes no delete. The local method packs an inherited page into the system paging
 * model.
 */
namespace Zalrimex.Services.Spartan_System
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_System;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Members other than ListaSelAll are satisfied by inherited BaseService members whose key type
    /// is short.
    /// </summary>
    public interface ISpartan_SystemService
    {
        Spartan_System GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_System> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_System> SelAllComplete(bool ConRelaciones = false);
        Spartan_SystemPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_System entity);
        int Update(Spartan_System entity);
    }

    public class Spartan_SystemService : BaseService<Spartan_System, short>, ISpartan_SystemService
    {
        public Spartan_SystemService(IRepository<Spartan_System> repository) : base(repository)
        {
        }

        public Spartan_SystemPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_SystemPagingModel { Spartan_Systems = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
