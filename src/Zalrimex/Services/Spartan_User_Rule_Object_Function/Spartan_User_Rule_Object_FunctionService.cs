/*
 * Service for Spartan_User_Rule_Object_Function rows keyed by int. BaseService supplies lookup,
 * listing, insert and update over the injected repository, and this class contributes ListaSelAll
 * and a role-checked Delete. Deletion needs both the key and the owning role, and a row is removed
 * only after it is fetched and its Spartan_User_Role compares equal to that role.
 */
namespace Zalrimex.Services.Spartan_User_Rule_Object_Function
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Zalrimex.Core.Classes.Spartan_User_Rule_Object_Function;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_Rule_Object_FunctionService
    {
        Spartan_User_Rule_Object_Function GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_User_Rule_Object_Function> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User_Rule_Object_Function> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_Rule_Object_FunctionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Rule_Object_Function entity);
        int Update(Spartan_User_Rule_Object_Function entity);
        bool Delete(int Key, int Spartan_User_Role);
    }

    public class Spartan_User_Rule_Object_FunctionService : BaseService<Spartan_User_Rule_Object_Function, int>, ISpartan_User_Rule_Object_FunctionService
    {
        public Spartan_User_Rule_Object_FunctionService(IRepository<Spartan_User_Rule_Object_Function> repository) : base(repository)
        {
        }

        public Spartan_User_Rule_Object_FunctionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_Rule_Object_FunctionPagingModel { Spartan_User_Rule_Object_Functions = Pagina(startRowIndex, maximumRows, where, order) };
        }

        /// <summary>
        /// Returns false for a missing key or a role mismatch, without calling repository.Delete.
        /// When both checks pass, the outcome is repository.Delete's own result, so a false can
        /// also come from that call.
        /// </summary>
        public bool Delete(int Key, int Spartan_User_Role)
        {
            // solo la regla de ese rol
            var regla = repository.GetByKey(Key, false);
            return regla != null && regla.Spartan_User_Role == Spartan_User_Role && repository.Delete(Key);
        }
    }
}
