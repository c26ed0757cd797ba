/*
 * Serves the Calorias catalog. CaloriasService takes every ICaloriasService member except
 * ListaSelAll from BaseService<Calorias, int>, which passes the calls to IRepository<Calorias>.
 */
namespace Zalrimex.Services.Calorias
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Calorias;
    using Zalrimex.Core.Data;

    public interface ICaloriasService
    {
        Calorias GetByKey(int Key, bool ConRelaciones = false);
        IList<Calorias> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Calorias> SelAllComplete(bool ConRelaciones = false);
        CaloriasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        /// <summary>
        /// Implemented by BaseService.Insert, which converts the repository's object result with
        /// Convert.ToInt32, so a null result comes back as 0.
        /// </summary>
        int Insert(Calorias entity);
        int Update(Calorias entity);
        int Update_Datos_Generales(Calorias entity);
        bool Delete(int Key);
    }

    public class CaloriasService : BaseService<Calorias, int>, ICaloriasService
    {
        public CaloriasService(IRepository<Calorias> repository) : base(repository)
        {
        }

        public CaloriasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Wraps the Pagina copy in a CaloriasPagingModel.
            return new CaloriasPagingModel { Caloriass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
