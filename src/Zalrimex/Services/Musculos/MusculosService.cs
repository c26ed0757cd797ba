/*
 * Offers CRUD, listing and paging for one entity keyed by int. The class relies on BaseService for
 * everything except ListaSelAll, which builds a paging model from the page the inherited Pagina
 * returns.
 */
namespace Zalrimex.Services.Musculos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Musculos;
    using Zalrimex.Core.Data;

    public interface IMusculosService
    {
        Musculos GetByKey(int Key, bool ConRelaciones = false);
        IList<Musculos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Musculos> SelAllComplete(bool ConRelaciones = false);
        MusculosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Musculos entity);
        int Update(Musculos entity);
        int Update_Datos_Generales(Musculos entity);
        bool Delete(int Key);
    }

    public class MusculosService : BaseService<Musculos, int>, IMusculosService
    {
        public MusculosService(IRepository<Musculos> repository) : base(repository)
        {
        }

        /// <summary>
        /// The start row, row count, filter and order reach Pagina exactly as given. For instance,
        /// (10, 5, "", "") forwards 10, 5 and two empty strings.
        /// </summary>
        public MusculosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MusculosPagingModel { Musculoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
