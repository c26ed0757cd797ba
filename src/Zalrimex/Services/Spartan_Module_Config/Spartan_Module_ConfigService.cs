/*
 * Exposes Spartan_Module_Config records keyed by short, with no Delete on the interface. The class
 * keeps no state: its repository goes to BaseService, which supplies every member except
 * ListaSelAll.
 */
namespace Zalrimex.Services.Spartan_Module_Config
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Module_Config;
    using Zalrimex.Core.Data;

    public interface ISpartan_Module_ConfigService
    {
        /// <summary>
        /// GetByKey takes short, the type also given to BaseService as its second type argument.
        /// </summary>
        Spartan_Module_Config GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Module_Config> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Module_Config> SelAllComplete(bool ConRelaciones = false);
        Spartan_Module_ConfigPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Module_Config entity);
        int Update(Spartan_Module_Config entity);
    }

    public class Spartan_Module_ConfigService : BaseService<Spartan_Module_Config, short>, ISpartan_Module_ConfigService
    {
        public Spartan_Module_ConfigService(IRepository<Spartan_Module_Config> repository) : base(repository)
        {
        }

        public Spartan_Module_ConfigPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Pagina gets startRowIndex, maximumRows, where and order unchanged, and its result
            // becomes Spartan_Module_Configs; other properties of the model keep their initial
            // values.
            return new Spartan_Module_ConfigPagingModel { Spartan_Module_Configs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
