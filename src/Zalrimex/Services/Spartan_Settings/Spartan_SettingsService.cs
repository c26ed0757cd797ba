/*
 * Handles Spartan_Settings records keyed by a string, reusing BaseService for lookup, listing,
 * counting and deletion. Insert and Update are redeclared with new, so they return the
 * repository's result converted to a string. ListaSelAll wraps an inherited page in the settings
 * paging model.
 */
namespace Zalrimex.Services.Spartan_Settings
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Zalrimex.Core.Classes.Spartan_Settings;
    using Zalrimex.Core.Data;

    public interface ISpartan_SettingsService
    {
        Spartan_Settings GetByKey(string Key, bool ConRelaciones = false);
        IList<Spartan_Settings> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Settings> SelAllComplete(bool ConRelaciones = false);
        Spartan_SettingsPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        bool Delete(string Key);
        string Insert(Spartan_Settings entity);
        string Update(Spartan_Settings entity);
    }

    public class Spartan_SettingsService : BaseService<Spartan_Settings, string>, ISpartan_SettingsService
    {
        public Spartan_SettingsService(IRepository<Spartan_Settings> repository) : base(repository)
        {
        }

        public Spartan_SettingsPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_SettingsPagingModel { Spartan_Settingss = Pagina(startRowIndex, maximumRows, where, order) };
        }

        /// <summary>
        /// This method hides the inherited Insert, so a call through a BaseService reference still
        /// reaches the base version. Convert.ToString returns a result of 7 as "7".
        /// </summary>
        public new string Insert(Spartan_Settings entity)
        {
            return Convert.ToString(repository.Insert(entity));
        }

        /// <summary>
        /// Applies the same string conversion to the repository's Update result, with the same
        /// hiding rule as Insert.
        /// </summary>
        public new string Update(Spartan_Settings entity)
        {
            return Convert.ToString(repository.Update(entity));
        }
    }
}
