/*
 * Serves Spartan_Method_Clasification records keyed by short, through an interface with no Delete.
 * The class keeps no fields; its repository goes to BaseService, which supplies all interface
 * members but ListaSelAll, and ListaSelAll passes startRowIndex, maximumRows, where and order to
 * Pagina unchanged.
 */
namespace Zalrimex.Services.Spartan_Method_Clasification
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Method_Clasification;
    using Zalrimex.Core.Data;

    public interface ISpartan_Method_ClasificationService
    {
        Spartan_Method_Clasification GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Method_Clasification> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Method_Clasification> SelAllComplete(bool ConRelaciones = false);
        Spartan_Method_ClasificationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Method_Clasification entity);
        int Update(Spartan_Method_Clasification entity);
    }

    public class Spartan_Method_ClasificationService : BaseService<Spartan_Method_Clasification, short>, ISpartan_Method_ClasificationService
    {
        public Spartan_Method_ClasificationService(IRepository<Spartan_Method_Clasification> repository) : base(repository)
        {
        }

        /// <summary>
        /// No defaults here, so where and order can be omitted only through the interface, where
        /// they become "".
        /// </summary>
        public Spartan_Method_ClasificationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Method_ClasificationPagingModel { Spartan_Method_Clasifications = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
