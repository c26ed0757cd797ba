/*
 * Serves the Configuracion_de_Indicadores catalog. Configuracion_de_IndicadoresService takes
 * lookups, listings, counting and writes from BaseService<Configuracion_de_Indicadores, int>, each
 * a direct call on the injected repository, and implements ListaSelAll itself.
 */
namespace Zalrimex.Services.Configuracion_de_Indicadores
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Configuracion_de_Indicadores;
    using Zalrimex.Core.Data;

    public interface IConfiguracion_de_IndicadoresService
    {
        Configuracion_de_Indicadores GetByKey(int Key, bool ConRelaciones = false);
        IList<Configuracion_de_Indicadores> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Configuracion_de_Indicadores> SelAllComplete(bool ConRelaciones = false);
        Configuracion_de_IndicadoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Implemented by BaseService.ListaSelAllCount, which passes the where string unchanged to
        /// IRepository.Count, so the count uses the same filter as the paged listing.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Configuracion_de_Indicadores entity);
        int Update(Configuracion_de_Indicadores entity);
        int Update_Datos_Generales(Configuracion_de_Indicadores entity);
        bool Delete(int Key);
    }

    public class Configuracion_de_IndicadoresService : BaseService<Configuracion_de_Indicadores, int>, IConfiguracion_de_IndicadoresService
    {
        public Configuracion_de_IndicadoresService(IRepository<Configuracion_de_Indicadores> repository) : base(repository)
        {
        }

        public Configuracion_de_IndicadoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Wraps the page that Pagina copies into a new List<T>, setting only the list
            // property.
            return new Configuracion_de_IndicadoresPagingModel { Configuracion_de_Indicadoress = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
