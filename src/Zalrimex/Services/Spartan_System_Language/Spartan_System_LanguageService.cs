/*
 * Provides Spartan_System_Language access keyed by a short, through members inherited from
 * BaseService, which is constructed with the given repository. Removal is not part of the
 * contract. ListaSelAll converts a page from the inherited Pagina into
 * Spartan_System_LanguagePagingModel.
 */
namespace Zalrimex.Services.Spartan_System_Language
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_System_Language;
    using Zalrimex.Core.Data;

    public interface ISpartan_System_LanguageService
    {
        Spartan_System_Language GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_System_Language> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_System_Language> SelAllComplete(bool ConRelaciones = false);
        Spartan_System_LanguagePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_System_Language entity);
        int Update(Spartan_System_Language entity);
    }

    public class Spartan_System_LanguageService : BaseService<Spartan_System_Language, short>, ISpartan_System_LanguageService
    {
        public Spartan_System_LanguageService(IRepository<Spartan_System_Language> repository) : base(repository)
        {
        }

        /// <summary>
        /// The model is built with only its list property assigned, and the filter and order text
        /// pass through untouched.
        /// </summary>
        public Spartan_System_LanguagePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_System_LanguagePagingModel { Spartan_System_Languages = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
