/*
 * Exposes Spartan_Language_Text records keyed by int, unlike the short keys of the function
 * services around it. The interface has no Delete; the class writes only the constructor and
 * ListaSelAll, inheriting the rest from BaseService.
 */
namespace Zalrimex.Services.Spartan_Language_Text
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Language_Text;
    using Zalrimex.Core.Data;

    public interface ISpartan_Language_TextService
    {
        Spartan_Language_Text GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Language_Text> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Language_Text> SelAllComplete(bool ConRelaciones = false);
        Spartan_Language_TextPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Language_Text entity);
        int Update(Spartan_Language_Text entity);
    }

    public class Spartan_Language_TextService : BaseService<Spartan_Language_Text, int>, ISpartan_Language_TextService
    {
        public Spartan_Language_TextService(IRepository<Spartan_Language_Text> repository) : base(repository)
        {
        }

        public Spartan_Language_TextPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Pagina's result goes straight into Spartan_Language_Texts, and the arguments are not
            // checked here either.
            return new Spartan_Language_TextPagingModel { Spartan_Language_Texts = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
