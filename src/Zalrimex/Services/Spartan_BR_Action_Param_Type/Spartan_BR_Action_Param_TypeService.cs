/*
 * Serves Spartan_BR_Action_Param_Type records through ISpartan_BR_Action_Param_TypeService. Every
 * member except ListaSelAll comes from BaseService<Spartan_BR_Action_Param_Type, int>, which works
 * over the repository given to the constructor. ListaSelAll wraps Pagina's result in a
 * Spartan_BR_Action_Param_TypePagingModel.
 */
namespace Zalrimex.Services.Spartan_BR_Action_Param_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Action_Param_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_BR_Action_Param_TypeService
    {
        /// <summary>
        /// ConRelaciones defaults to false. Its effect is decided inside BaseService, which
        /// implements this member.
        /// </summary>
        Spartan_BR_Action_Param_Type GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_Action_Param_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Action_Param_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Action_Param_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Action_Param_Type entity);
        int Update(Spartan_BR_Action_Param_Type entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_Action_Param_TypeService : BaseService<Spartan_BR_Action_Param_Type, int>, ISpartan_BR_Action_Param_TypeService
    {
        public Spartan_BR_Action_Param_TypeService(IRepository<Spartan_BR_Action_Param_Type> repository) : base(repository)
        {
        }

        /// <summary>
        /// The arguments pass through to Pagina unchanged. Because this signature has no defaults,
        /// only interface callers may omit where and order, which then arrive as empty strings.
        /// </summary>
        public Spartan_BR_Action_Param_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_BR_Action_Param_TypePagingModel { Spartan_BR_Action_Param_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
