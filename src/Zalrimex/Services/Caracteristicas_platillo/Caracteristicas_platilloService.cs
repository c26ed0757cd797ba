/*
 * Serves the Caracteristicas_platillo catalog. Caracteristicas_platilloService inherits its
 * lookups, listings, counts and writes from BaseService<Caracteristicas_platillo, int>, which
 * delegates to IRepository<Caracteristicas_platillo>, and adds ListaSelAll for paging.
 */
namespace Zalrimex.Services.Caracteristicas_platillo
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Caracteristicas_platillo;
    using Zalrimex.Core.Data;

    public interface ICaracteristicas_platilloService
    {
        Caracteristicas_platillo GetByKey(int Key, bool ConRelaciones = false);
        IList<Caracteristicas_platillo> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// Maps to BaseService.SelAllComplete(bool), which passes empty where and order strings to
        /// IRepository.Select.
        /// </summary>
        IList<Caracteristicas_platillo> SelAllComplete(bool ConRelaciones = false);
        Caracteristicas_platilloPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Caracteristicas_platillo entity);
        int Update(Caracteristicas_platillo entity);
        int Update_Datos_Generales(Caracteristicas_platillo entity);
        bool Delete(int Key);
    }

    public class Caracteristicas_platilloService : BaseService<Caracteristicas_platillo, int>, ICaracteristicas_platilloService
    {
        public Caracteristicas_platilloService(IRepository<Caracteristicas_platillo> repository) : base(repository)
        {
        }

        public Caracteristicas_platilloPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Wraps Pagina's List<T> copy as the model's only assigned property.
            return new Caracteristicas_platilloPagingModel { Caracteristicas_platillos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
