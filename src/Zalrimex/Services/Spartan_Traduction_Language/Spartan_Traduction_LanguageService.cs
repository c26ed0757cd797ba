/*
 * Offers CRUD with delete, counting and paging for Spartan_Traduction_Language records with an int
 * key. BaseService supplies the operations over the repository given to the constructor.
 * ListaSelAll takes the page produced by Pagina and returns it inside the language paging model.
 */
namespace Zalrimex.Services.Spartan_Traduction_Language
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Traduction_Language;
    using Zalrimex.Core.Data;

    public interface ISpartan_Traduction_LanguageService
    {
        Spartan_Traduction_Language GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Traduction_Language> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Traduction_Language> SelAllComplete(bool ConRelaciones = false);
        Spartan_Traduction_LanguagePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Traduction_Language entity);
        int Update(Spartan_Traduction_Language entity);
        /// <summary>
        /// Delete takes an int because BaseService is closed over int as its key type here.
        /// </summary>
        bool Delete(int Key);
    }

    public class Spartan_Traduction_LanguageService : BaseService<Spartan_Traduction_Language, int>, ISpartan_Traduction_LanguageService
    {
        public Spartan_Traduction_LanguageService(IRepository<Spartan_Traduction_Language> repository) : base(repository)
        {
        }

        public Spartan_Traduction_LanguagePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Traduction_LanguagePagingModel { Spartan_Traduction_Languages = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
