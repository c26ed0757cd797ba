/*
 * Serves Spartan_Function_Characteristic_Config records keyed by short. Reads, the count, Insert
 * and Update are inherited from BaseService, and the interface offers no Delete. ListaSelAll, the
 * one method written here, hands its four arguments to Pagina in order and wraps the result.
 */
namespace Zalrimex.Services.Spartan_Function_Characteristic_Config
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Function_Characteristic_Config;
    using Zalrimex.Core.Data;

    public interface ISpartan_Function_Characteristic_ConfigService
    {
        Spartan_Function_Characteristic_Config GetByKey(short Key, bool ConRelaciones = false);
        /// <summary>
        /// With ConRelaciones left at false and where and order at "", SelAll() and SelAll(false,
        /// "", "") are the same call.
        /// </summary>
        IList<Spartan_Function_Characteristic_Config> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Function_Characteristic_Config> SelAllComplete(bool ConRelaciones = false);
        Spartan_Function_Characteristic_ConfigPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Function_Characteristic_Config entity);
        int Update(Spartan_Function_Characteristic_Config entity);
    }

    public class Spartan_Function_Characteristic_ConfigService : BaseService<Spartan_Function_Characteristic_Config, short>, ISpartan_Function_Characteristic_ConfigService
    {
        /// <summary>
        /// Passes repository to the base unchanged; the class adds no fields.
        /// </summary>
        public Spartan_Function_Characteristic_ConfigService(IRepository<Spartan_Function_Characteristic_Config> repository) : base(repository)
        {
        }

        public Spartan_Function_Characteristic_ConfigPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Function_Characteristic_ConfigPagingModel { Spartan_Function_Characteristic_Configs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
