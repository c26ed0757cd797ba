/*
 * Service for Spartan_User_Rule_Module_Object rows keyed by int, built on BaseService for lookup,
 * listing, paging, insert and update. It adds ListaSelAll and a Delete scoped to a role: the row
 * is loaded first and is deleted only if it exists and its Spartan_User_Role matches the role
 * argument. The interface has no key-only Delete.
 */
namespace Zalrimex.Services.Spartan_User_Rule_Module_Object
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Zalrimex.Core.Classes.Spartan_User_Rule_Module_Object;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_Rule_Module_ObjectService
    {
        Spartan_User_Rule_Module_Object GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_User_Rule_Module_Object> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User_Rule_Module_Object> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_Rule_Module_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Rule_Module_Object entity);
        int Update(Spartan_User_Rule_Module_Object entity);
        bool Delete(int Key, int Spartan_User_Role);
    }

    public class Spartan_User_Rule_Module_ObjectService : BaseService<Spartan_User_Rule_Module_Object, int>, ISpartan_User_Rule_Module_ObjectService
    {
        public Spartan_User_Rule_Module_ObjectService(IRepository<Spartan_User_Rule_Module_Object> repository) : base(repository)
        {
        }

        public Spartan_User_Rule_Module_ObjectPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_Rule_Module_ObjectPagingModel { Spartan_User_Rule_Module_Objects = Pagina(startRowIndex, maximumRows, where, order) };
        }

        /// <summary>
        /// A null lookup ends the check at once, so an unknown key and a rule of another role both
        /// return false and skip repository.Delete. For example, rule 12 with Spartan_User_Role 4
        /// is removed by Delete(12, 4) but not by Delete(12, 9).
        /// </summary>
        public bool Delete(int Key, int Spartan_User_Role)
        {
            // solo la regla de ese rol
            var regla = repository.GetByKey(Key, false);
            return regla != null && regla.Spartan_User_Role == Spartan_User_Role && repository.Delete(Key);
        }
    }
}
