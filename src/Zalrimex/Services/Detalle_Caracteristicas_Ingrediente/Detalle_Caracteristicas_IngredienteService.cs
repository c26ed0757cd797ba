/*
 * Provides data operations on Detalle_Caracteristicas_Ingrediente records through an interface.
 * Every member except ListaSelAll comes from BaseService, which is built over an injected
 * repository. ListaSelAll is the only member written here: it passes its four arguments unchanged
 * to the inherited Pagina and wraps the list it returns in a new paging model.
 */
namespace Zalrimex.Services.Detalle_Caracteristicas_Ingrediente
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Caracteristicas_Ingrediente;
    using Zalrimex.Core.Data;

    public interface IDetalle_Caracteristicas_IngredienteService
    {
        Detalle_Caracteristicas_Ingrediente GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Caracteristicas_Ingrediente> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Caracteristicas_Ingrediente> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// The empty-string defaults for where and order apply only when the call goes through this
        /// interface, because the implementing method declares no defaults of its own.
        /// </summary>
        Detalle_Caracteristicas_IngredientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Caracteristicas_Ingrediente entity);
        int Update(Detalle_Caracteristicas_Ingrediente entity);
        int Update_Datos_Generales(Detalle_Caracteristicas_Ingrediente entity);
        bool Delete(int Key);
    }

    public class Detalle_Caracteristicas_IngredienteService : BaseService<Detalle_Caracteristicas_Ingrediente, int>, IDetalle_Caracteristicas_IngredienteService
    {
        public Detalle_Caracteristicas_IngredienteService(IRepository<Detalle_Caracteristicas_Ingrediente> repository) : base(repository)
        {
        }

        public Detalle_Caracteristicas_IngredientePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Caracteristicas_IngredientePagingModel { Detalle_Caracteristicas_Ingredientes = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
