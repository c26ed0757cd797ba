/*
 * Serves Spartan_Module_Object_Method records keyed by short. Inherited members of
 * BaseService<Spartan_Module_Object_Method, short> cover every interface member except
 * ListaSelAll. That method wraps the page of rows from Pagina in a
 * Spartan_Module_Object_MethodPagingModel.
 */
namespace Zalrimex.Services.Spartan_Module_Object_Method
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Module_Object_Method;
    using Zalrimex.Core.Data;

    public interface ISpartan_Module_Object_MethodService
    {
        Spartan_Module_Object_Method GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Module_Object_Method> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Module_Object_Method> SelAllComplete(bool ConRelaciones = false);
        Spartan_Module_Object_MethodPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Module_Object_Method entity);
        int Update(Spartan_Module_Object_Method entity);
    }

    public class Spartan_Module_Object_MethodService : BaseService<Spartan_Module_Object_Method, short>, ISpartan_Module_Object_MethodService
    {
        /// <summary>
        /// The constructor only forwards the repository to the base constructor. This class
        /// declares no fields, so any state it relies on is held by BaseService.
        /// </summary>
        public Spartan_Module_Object_MethodService(IRepository<Spartan_Module_Object_Method> repository) : base(repository)
        {
        }

        /// <summary>
        /// startRowIndex, maximumRows, where and order go to Pagina unchanged. How they select and
        /// sort rows is decided there, not here.
        /// </summary>
        public Spartan_Module_Object_MethodPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Module_Object_MethodPagingModel { Spartan_Module_Object_Methods = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
