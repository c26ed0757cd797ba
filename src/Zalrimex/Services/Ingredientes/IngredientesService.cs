/*
 * Pairs an int-keyed BaseService for Ingredientes with IIngredientesService, adding just the
 * constructor and the paging wrapper.
 */
namespace Zalrimex.Services.Ingredientes
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Ingredientes;
    using Zalrimex.Core.Data;

    public interface IIngredientesService
    {
        Ingredientes GetByKey(int Key, bool ConRelaciones = false);
        IList<Ingredientes> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Ingredientes> SelAllComplete(bool ConRelaciones = false);
        IngredientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Ingredientes entity);
        int Update(Ingredientes entity);
        int Update_Datos_Generales(Ingredientes entity);
        bool Delete(int Key);
    }

    public class IngredientesService : BaseService<Ingredientes, int>, IIngredientesService
    {
        /// <summary>
        /// The base class takes the repository and owns it from then on.
        /// </summary>
        public IngredientesService(IRepository<Ingredientes> repository) : base(repository)
        {
        }

        /// <summary>
        /// Where and order must be given explicitly on the class, and only the interface defaults
        /// them to empty strings. Pagina's result is wrapped as is.
        /// </summary>
        public IngredientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new IngredientesPagingModel { Ingredientess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
