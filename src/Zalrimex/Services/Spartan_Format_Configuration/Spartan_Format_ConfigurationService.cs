/*
 * Service over Spartan_Format_Configuration records keyed by int. Its constructor hands the
 * injected repository to BaseService, and the class adds only the paging wrapper. Lookup, listing,
 * counting and write members are therefore all inherited.
 */
namespace Zalrimex.Services.Spartan_Format_Configuration
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Format_Configuration;
    using Zalrimex.Core.Data;

    /// <summary>
    /// The empty-string defaults for where and order apply only through this interface.
    /// SelAllComplete accepts just the ConRelaciones flag.
    /// </summary>
    public interface ISpartan_Format_ConfigurationService
    {
        Spartan_Format_Configuration GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Format_Configuration> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Format_Configuration> SelAllComplete(bool ConRelaciones = false);
        Spartan_Format_ConfigurationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Format_Configuration entity);
        int Update(Spartan_Format_Configuration entity);
        bool Delete(int Key);
    }

    public class Spartan_Format_ConfigurationService : BaseService<Spartan_Format_Configuration, int>, ISpartan_Format_ConfigurationService
    {
        public Spartan_Format_ConfigurationService(IRepository<Spartan_Format_Configuration> repository) : base(repository)
        {
        }

        public Spartan_Format_ConfigurationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Forwards the four arguments to Pagina unchanged and sets only
            // Spartan_Format_Configurations on the returned model.
            return new Spartan_Format_ConfigurationPagingModel { Spartan_Format_Configurations = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
