/*
 * Indicadores_de_Salud data access goes through IIndicadores_de_SaludService. The class inherits
 * every interface member except ListaSelAll from BaseService, using the repository given to its
 * constructor.
 */
namespace Zalrimex.Services.Indicadores_de_Salud
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Indicadores_de_Salud;
    using Zalrimex.Core.Data;

    public interface IIndicadores_de_SaludService
    {
        Indicadores_de_Salud GetByKey(int Key, bool ConRelaciones = false);
        IList<Indicadores_de_Salud> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Indicadores_de_Salud> SelAllComplete(bool ConRelaciones = false);
        Indicadores_de_SaludPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Indicadores_de_Salud entity);
        int Update(Indicadores_de_Salud entity);
        int Update_Datos_Generales(Indicadores_de_Salud entity);
        bool Delete(int Key);
    }

    public class Indicadores_de_SaludService : BaseService<Indicadores_de_Salud, int>, IIndicadores_de_SaludService
    {
        public Indicadores_de_SaludService(IRepository<Indicadores_de_Salud> repository) : base(repository)
        {
        }

        /// <summary>
        /// Forwards startRowIndex, maximumRows, where and order to Pagina untouched and assigns its
        /// result to Indicadores_de_Saluds on a newly created paging model. No checks are made here
        /// on the index or row count.
        /// </summary>
        public Indicadores_de_SaludPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Indicadores_de_SaludPagingModel { Indicadores_de_Saluds = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
