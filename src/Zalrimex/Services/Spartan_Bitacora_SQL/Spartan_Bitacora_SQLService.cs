/*
 * Exposes int-keyed Spartan_Bitacora_SQL records for lookup, filtered listing, paging, counting,
 * insert, update and delete. Only ListaSelAll is declared in the class. The other members reach
 * callers through inheritance from BaseService, which receives the injected repository.
 */
namespace Zalrimex.Services.Spartan_Bitacora_SQL
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using Zalrimex.Core.Data;

    /// <summary>
    /// where and order default to empty strings only for calls through this interface.
    /// </summary>
    public interface ISpartan_Bitacora_SQLService
    {
        Spartan_Bitacora_SQL GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Bitacora_SQL> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Bitacora_SQL> SelAllComplete(bool ConRelaciones = false);
        Spartan_Bitacora_SQLPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Bitacora_SQL entity);
        int Update(Spartan_Bitacora_SQL entity);
        bool Delete(int Key);
    }

    public class Spartan_Bitacora_SQLService : BaseService<Spartan_Bitacora_SQL, int>, ISpartan_Bitacora_SQLService
    {
        public Spartan_Bitacora_SQLService(IRepository<Spartan_Bitacora_SQL> repository) : base(repository)
        {
        }

        public Spartan_Bitacora_SQLPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Sets only Spartan_Bitacora_SQLs on a new model, from Pagina.
            return new Spartan_Bitacora_SQLPagingModel { Spartan_Bitacora_SQLs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
