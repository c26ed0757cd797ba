/*
 * Provides CRUD, listing and paging for one entity with an int key. BaseService supplies
 * everything except ListaSelAll, which wraps the page returned by the inherited Pagina.
 */
namespace Zalrimex.Services.Marca
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Marca;
    using Zalrimex.Core.Data;

    public interface IMarcaService
    {
        Marca GetByKey(int Key, bool ConRelaciones = false);
        IList<Marca> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Marca> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Called through this interface as ListaSelAll(0, 10), where and order become empty
        /// strings. The concrete class has no such defaults.
        /// </summary>
        MarcaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Marca entity);
        int Update(Marca entity);
        int Update_Datos_Generales(Marca entity);
        bool Delete(int Key);
    }

    public class MarcaService : BaseService<Marca, int>, IMarcaService
    {
        public MarcaService(IRepository<Marca> repository) : base(repository)
        {
        }

        public MarcaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MarcaPagingModel { Marcas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
