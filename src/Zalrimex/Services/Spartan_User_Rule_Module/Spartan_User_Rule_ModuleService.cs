/*
 * Service for Spartan_User_Rule_Module rows keyed by short. Reads, paging, insert and update come
 * from BaseService, and the class adds ListaSelAll plus a Delete that also takes a role. Because
 * the interface declares only that two-argument Delete, a rule can be removed through it only by
 * passing the role recorded on the row.
 */
namespace Zalrimex.Services.Spartan_User_Rule_Module
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Zalrimex.Core.Classes.Spartan_User_Rule_Module;
    using Zalrimex.Core.Data;

    public interface ISpartan_User_Rule_ModuleService
    {
        Spartan_User_Rule_Module GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_User_Rule_Module> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_User_Rule_Module> SelAllComplete(bool ConRelaciones = false);
        Spartan_User_Rule_ModulePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_User_Rule_Module entity);
        int Update(Spartan_User_Rule_Module entity);
        bool Delete(short Key, int Spartan_User_Role);
    }

    public class Spartan_User_Rule_ModuleService : BaseService<Spartan_User_Rule_Module, short>, ISpartan_User_Rule_ModuleService
    {
        public Spartan_User_Rule_ModuleService(IRepository<Spartan_User_Rule_Module> repository) : base(repository)
        {
        }

        public Spartan_User_Rule_ModulePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_User_Rule_ModulePagingModel { Spartan_User_Rule_Modules = Pagina(startRowIndex, maximumRows, where, order) };
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits. With rule 7 owned by role 3, Delete(7, 5) fails the
        /// role test and returns false without calling repository.Delete. A missing key returns
        /// false before the role is read, and otherwise the result is whatever repository.Delete
        /// reports.
        /// </summary>
        public bool Delete(short Key, int Spartan_User_Role)
        {
            // solo la regla de ese rol
            var regla = repository.GetByKey(Key, false);
            return regla != null && regla.Spartan_User_Role == Spartan_User_Role && repository.Delete(Key);
        }
    }
}
