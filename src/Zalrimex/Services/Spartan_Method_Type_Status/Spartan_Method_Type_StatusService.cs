/*
 * Provides Spartan_Method_Type_Status records keyed by short, through an interface without Delete.
 * Apart from ListaSelAll, declared here, every member is inherited from BaseService, which
 * receives the repository from the constructor.
 */
namespace Zalrimex.Services.Spartan_Method_Type_Status
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Method_Type_Status;
    using Zalrimex.Core.Data;

    public interface ISpartan_Method_Type_StatusService
    {
        Spartan_Method_Type_Status GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Method_Type_Status> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Method_Type_Status> SelAllComplete(bool ConRelaciones = false);
        Spartan_Method_Type_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// where has no default, so each count call must name a filter, even an empty one.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Spartan_Method_Type_Status entity);
        int Update(Spartan_Method_Type_Status entity);
    }

    public class Spartan_Method_Type_StatusService : BaseService<Spartan_Method_Type_Status, short>, ISpartan_Method_Type_StatusService
    {
        public Spartan_Method_Type_StatusService(IRepository<Spartan_Method_Type_Status> repository) : base(repository)
        {
        }

        public Spartan_Method_Type_StatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The list goes into Spartan_Method_Type_Statuss, spelled as declared; nothing else on
            // the model is set.
            return new Spartan_Method_Type_StatusPagingModel { Spartan_Method_Type_Statuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
