/*
 * Service for Subgrupos_Ingredientes with an int key, built on BaseService. The base class
 * supplies every interface member apart from ListaSelAll, including Update_Datos_Generales.
 */
namespace Zalrimex.Services.Subgrupos_Ingredientes
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Subgrupos_Ingredientes;
    using Zalrimex.Core.Data;

    public interface ISubgrupos_IngredientesService
    {
        Subgrupos_Ingredientes GetByKey(int Key, bool ConRelaciones = false);
        IList<Subgrupos_Ingredientes> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Subgrupos_Ingredientes> SelAllComplete(bool ConRelaciones = false);
        Subgrupos_IngredientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Subgrupos_Ingredientes entity);
        int Update(Subgrupos_Ingredientes entity);
        /// <summary>
        /// Update_Datos_Generales sits beside Update as a second update entry point. Both return an
        /// int and both come from the base class.
        /// </summary>
        int Update_Datos_Generales(Subgrupos_Ingredientes entity);
        bool Delete(int Key);
    }

    public class Subgrupos_IngredientesService : BaseService<Subgrupos_Ingredientes, int>, ISubgrupos_IngredientesService
    {
        public Subgrupos_IngredientesService(IRepository<Subgrupos_Ingredientes> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps the page of rows from Pagina in a new Subgrupos_IngredientesPagingModel, setting
        /// only its Subgrupos_Ingredientess list.
        /// </summary>
        public Subgrupos_IngredientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Subgrupos_IngredientesPagingModel { Subgrupos_Ingredientess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
