/*
 * Serves the Business_Rule_Creation catalog. BaseService<Business_Rule_Creation, int> supplies
 * lookups, listings, counts and writes, each forwarded to IRepository<Business_Rule_Creation>, and
 * the class adds a ListaSelAll that wraps one page in its paging model.
 */
namespace Zalrimex.Services.Business_Rule_Creation
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Business_Rule_Creation;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Update_Datos_Generales is not declared on this interface. The class still exposes the public
    /// method it inherits from BaseService, so that method is reachable only through the concrete
    /// type.
    /// </summary>
    public interface IBusiness_Rule_CreationService
    {
        Business_Rule_Creation GetByKey(int Key, bool ConRelaciones = false);
        IList<Business_Rule_Creation> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Business_Rule_Creation> SelAllComplete(bool ConRelaciones = false);
        Business_Rule_CreationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Business_Rule_Creation entity);
        int Update(Business_Rule_Creation entity);
        bool Delete(int Key);
    }

    public class Business_Rule_CreationService : BaseService<Business_Rule_Creation, int>, IBusiness_Rule_CreationService
    {
        public Business_Rule_CreationService(IRepository<Business_Rule_Creation> repository) : base(repository)
        {
        }

        public Business_Rule_CreationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only the list property is set, with the List<T> copied by Pagina.
            return new Business_Rule_CreationPagingModel { Business_Rule_Creations = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
