/*
 * Serves Indicadores_Consultas records behind IIndicadores_ConsultasService. Its int-keyed get,
 * list, count, insert, update and delete calls are met by inherited BaseService members, and this
 * class supplies only the paging wrapper.
 */
namespace Zalrimex.Services.Indicadores_Consultas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Indicadores_Consultas;
    using Zalrimex.Core.Data;

    public interface IIndicadores_ConsultasService
    {
        Indicadores_Consultas GetByKey(int Key, bool ConRelaciones = false);
        IList<Indicadores_Consultas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Indicadores_Consultas> SelAllComplete(bool ConRelaciones = false);
        Indicadores_ConsultasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Indicadores_Consultas entity);
        int Update(Indicadores_Consultas entity);
        int Update_Datos_Generales(Indicadores_Consultas entity);
        bool Delete(int Key);
    }

    public class Indicadores_ConsultasService : BaseService<Indicadores_Consultas, int>, IIndicadores_ConsultasService
    {
        /// <summary>
        /// The repository is passed to the base class and not stored here, so this type has no
        /// fields of its own.
        /// </summary>
        public Indicadores_ConsultasService(IRepository<Indicadores_Consultas> repository) : base(repository)
        {
        }

        public Indicadores_ConsultasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Pagina gets the caller's values as given, and a new model object is built on each
            // call.
            return new Indicadores_ConsultasPagingModel { Indicadores_Consultass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
