/*
 * Serves Spartan_Object_Config records keyed by short through ISpartan_Object_ConfigService.
 * Everything except paging is inherited from BaseService<Spartan_Object_Config, short>.
 * ListaSelAll forwards its arguments to Pagina and returns the rows inside a
 * Spartan_Object_ConfigPagingModel.
 */
namespace Zalrimex.Services.Spartan_Object_Config
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Object_Config;
    using Zalrimex.Core.Data;

    public interface ISpartan_Object_ConfigService
    {
        Spartan_Object_Config GetByKey(short Key, bool ConRelaciones = false);
        /// <summary>
        /// With no arguments, SelAll passes false and two empty strings. What an empty filter or
        /// order means is decided by the inherited implementation.
        /// </summary>
        IList<Spartan_Object_Config> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Object_Config> SelAllComplete(bool ConRelaciones = false);
        Spartan_Object_ConfigPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Object_Config entity);
        int Update(Spartan_Object_Config entity);
    }

    public class Spartan_Object_ConfigService : BaseService<Spartan_Object_Config, short>, ISpartan_Object_ConfigService
    {
        public Spartan_Object_ConfigService(IRepository<Spartan_Object_Config> repository) : base(repository)
        {
        }

        public Spartan_Object_ConfigPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Object_ConfigPagingModel { Spartan_Object_Configs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
