/*
 * Exposes Spartan_Object_Method_Status records keyed by short. Apart from ListaSelAll, the
 * interface is fulfilled by public members inherited from
 * BaseService<Spartan_Object_Method_Status, short>. ListaSelAll returns Pagina's rows inside a
 * Spartan_Object_Method_StatusPagingModel.
 */
namespace Zalrimex.Services.Spartan_Object_Method_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Object_Method_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_Object_Method_StatusService
    {
        /// <summary>
        /// short keys follow the base type's key argument. int values outside -32768..32767 cannot
        /// be passed without losing their value.
        /// </summary>
        Spartan_Object_Method_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Object_Method_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Object_Method_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_Object_Method_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Object_Method_Status entity);
        int Update(Spartan_Object_Method_Status entity);
    }

    public class Spartan_Object_Method_StatusService : BaseService<Spartan_Object_Method_Status, short>, ISpartan_Object_Method_StatusService
    {
        public Spartan_Object_Method_StatusService(IRepository<Spartan_Object_Method_Status> repository) : base(repository)
        {
        }

        public Spartan_Object_Method_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only Spartan_Object_Method_Statuss is assigned. A total count for the same filter
            // comes from ListaSelAllCount in a separate call.
            return new Spartan_Object_Method_StatusPagingModel { Spartan_Object_Method_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
