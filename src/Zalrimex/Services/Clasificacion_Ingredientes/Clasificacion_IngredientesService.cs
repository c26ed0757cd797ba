/*
 * Serves the Clasificacion_Ingredientes catalog. The service gets every interface member except
 * ListaSelAll from BaseService with int keys, and those members forward directly to
 * IRepository<Clasificacion_Ingredientes>. ListaSelAll wraps one page of results in the catalog's
 * paging model.
 */
namespace Zalrimex.Services.Clasificacion_Ingredientes
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Clasificacion_Ingredientes;
    using Zalrimex.Core.Data;

    public interface IClasificacion_IngredientesService
    {
        Clasificacion_Ingredientes GetByKey(int Key, bool ConRelaciones = false);
        IList<Clasificacion_Ingredientes> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Clasificacion_Ingredientes> SelAllComplete(bool ConRelaciones = false);
        Clasificacion_IngredientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        /// <summary>
        /// BaseService.Insert converts the repository's untyped result with Convert.ToInt32. A null
        /// result becomes 0, and a value outside the Int32 range throws.
        /// </summary>
        int Insert(Clasificacion_Ingredientes entity);
        int Update(Clasificacion_Ingredientes entity);
        int Update_Datos_Generales(Clasificacion_Ingredientes entity);
        bool Delete(int Key);
    }

    public class Clasificacion_IngredientesService : BaseService<Clasificacion_Ingredientes, int>, IClasificacion_IngredientesService
    {
        public Clasificacion_IngredientesService(IRepository<Clasificacion_Ingredientes> repository) : base(repository)
        {
        }

        public Clasificacion_IngredientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only the list property is set, from Pagina.
            return new Clasificacion_IngredientesPagingModel { Clasificacion_Ingredientess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
