/*
 * Exposes Spartan_Method_Type_Function records keyed by short, with no Delete on the interface.
 * The constructor only hands the repository to BaseService, which supplies each interface member
 * except ListaSelAll; that method forwards its four arguments to Pagina and returns the list in a
 * Spartan_Method_Type_FunctionPagingModel.
 */
namespace Zalrimex.Services.Spartan_Method_Type_Function
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Method_Type_Function;
    using Zalrimex.Core.Data;

    public interface ISpartan_Method_Type_FunctionService
    {
        Spartan_Method_Type_Function GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Method_Type_Function> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Method_Type_Function> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// where and order default to "" only through this interface; the class declaration has no
        /// defaults.
        /// </summary>
        Spartan_Method_Type_FunctionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Method_Type_Function entity);
        int Update(Spartan_Method_Type_Function entity);
    }

    public class Spartan_Method_Type_FunctionService : BaseService<Spartan_Method_Type_Function, short>, ISpartan_Method_Type_FunctionService
    {
        public Spartan_Method_Type_FunctionService(IRepository<Spartan_Method_Type_Function> repository) : base(repository)
        {
        }

        public Spartan_Method_Type_FunctionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Method_Type_FunctionPagingModel { Spartan_Method_Type_Functions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
