/*
 * Gives access to Spartan_Object_Method records keyed by int. All interface members except
 * ListaSelAll come from BaseService<Spartan_Object_Method, int>. ListaSelAll packages the rows
 * from Pagina into a paging model.
 */
namespace Zalrimex.Services.Spartan_Object_Method
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Object_Method;
    using Zalrimex.Core.Data;

    public interface ISpartan_Object_MethodService
    {
        Spartan_Object_Method GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Object_Method> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Object_Method> SelAllComplete(bool ConRelaciones = false);
        Spartan_Object_MethodPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Object_Method entity);
        int Update(Spartan_Object_Method entity);
    }

    public class Spartan_Object_MethodService : BaseService<Spartan_Object_Method, int>, ISpartan_Object_MethodService
    {
        /// <summary>
        /// Only forwards the repository to BaseService. No fields exist here, so the class keeps no
        /// state of its own.
        /// </summary>
        public Spartan_Object_MethodService(IRepository<Spartan_Object_Method> repository) : base(repository)
        {
        }

        public Spartan_Object_MethodPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Object_MethodPagingModel { Spartan_Object_Methods = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
