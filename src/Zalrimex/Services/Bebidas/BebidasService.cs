/*
 * Serves the Bebidas catalog. BebidasService implements IBebidasService through
 * BaseService<Bebidas, int> and passes lookups, listings, counts and writes through to
 * IRepository<Bebidas>. It adds only ListaSelAll, which packs one page into a BebidasPagingModel.
 */
namespace Zalrimex.Services.Bebidas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Bebidas;
    using Zalrimex.Core.Data;

    public interface IBebidasService
    {
        Bebidas GetByKey(int Key, bool ConRelaciones = false);
        IList<Bebidas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Bebidas> SelAllComplete(bool ConRelaciones = false);
        BebidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Bebidas entity);
        int Update(Bebidas entity);
        int Update_Datos_Generales(Bebidas entity);
        bool Delete(int Key);
    }

    public class BebidasService : BaseService<Bebidas, int>, IBebidasService
    {
        public BebidasService(IRepository<Bebidas> repository) : base(repository)
        {
        }

        public BebidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The page is the List<T> built by Pagina. If the repository returns a null page, that
            // copy throws before the model is built.
            return new BebidasPagingModel { Bebidass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
