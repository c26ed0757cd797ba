/*
 * Gives access to Estatus_Ingredientes records keyed by int. The service class hands its
 * repository to BaseService and implements only ListaSelAll itself, so GetByKey, SelAll, Insert,
 * Update and the rest come from the base.
 */
namespace Zalrimex.Services.Estatus_Ingredientes
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Ingredientes;
    using Zalrimex.Core.Data;

    public interface IEstatus_IngredientesService
    {
        Estatus_Ingredientes GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Ingredientes> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Ingredientes> SelAllComplete(bool ConRelaciones = false);
        Estatus_IngredientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estatus_Ingredientes entity);
        int Update(Estatus_Ingredientes entity);
        int Update_Datos_Generales(Estatus_Ingredientes entity);
        bool Delete(int Key);
    }

    public class Estatus_IngredientesService : BaseService<Estatus_Ingredientes, int>, IEstatus_IngredientesService
    {
        public Estatus_IngredientesService(IRepository<Estatus_Ingredientes> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns the rows from Pagina inside the model's Estatus_Ingredientess list. Calls
        /// through the interface may omit where and order, which then default to empty strings;
        /// calls on the class type may not.
        /// </summary>
        public Estatus_IngredientesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_IngredientesPagingModel { Estatus_Ingredientess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
