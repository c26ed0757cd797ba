/*
 * Service over Spartan_BR_Operation records whose key is a short rather than an int. GetByKey and
 * Delete take short, matching the short passed as BaseService's key type argument. Apart from
 * ListaSelAll, every interface member is supplied by what the class inherits.
 */
namespace Zalrimex.Services.Spartan_BR_Operation
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Operation;
    using Zalrimex.Core.Data;

    public interface ISpartan_BR_OperationService
    {
        Spartan_BR_Operation GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_BR_Operation> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Operation> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_OperationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Operation entity);
        int Update(Spartan_BR_Operation entity);
        bool Delete(short Key);
    }

    public class Spartan_BR_OperationService : BaseService<Spartan_BR_Operation, short>, ISpartan_BR_OperationService
    {
        public Spartan_BR_OperationService(IRepository<Spartan_BR_Operation> repository) : base(repository)
        {
        }

        /// <summary>
        /// The parameters carry no defaults here, so code holding the concrete class must pass all
        /// four. The returned model gets just its Spartan_BR_Operations list, filled by Pagina.
        /// </summary>
        public Spartan_BR_OperationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_BR_OperationPagingModel { Spartan_BR_Operations = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
