/*
 * Serves the Campos_para_Validar_Indicadores catalog. The concrete service inherits lookups,
 * listings, counting and writes from BaseService with int keys, and each of those calls goes
 * straight to IRepository<Campos_para_Validar_Indicadores>. Its own ListaSelAll wraps one page in
 * the matching paging model.
 */
namespace Zalrimex.Services.Campos_para_Validar_Indicadores
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Campos_para_Validar_Indicadores;
    using Zalrimex.Core.Data;

    public interface ICampos_para_Validar_IndicadoresService
    {
        /// <summary>
        /// ConRelaciones defaults to false only when the call is made through this interface. The
        /// inherited method has no default, so callers that use the class directly must pass the
        /// flag.
        /// </summary>
        Campos_para_Validar_Indicadores GetByKey(int Key, bool ConRelaciones = false);
        IList<Campos_para_Validar_Indicadores> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Campos_para_Validar_Indicadores> SelAllComplete(bool ConRelaciones = false);
        Campos_para_Validar_IndicadoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Campos_para_Validar_Indicadores entity);
        int Update(Campos_para_Validar_Indicadores entity);
        int Update_Datos_Generales(Campos_para_Validar_Indicadores entity);
        bool Delete(int Key);
    }

    public class Campos_para_Validar_IndicadoresService : BaseService<Campos_para_Validar_Indicadores, int>, ICampos_para_Validar_IndicadoresService
    {
        public Campos_para_Validar_IndicadoresService(IRepository<Campos_para_Validar_Indicadores> repository) : base(repository)
        {
        }

        public Campos_para_Validar_IndicadoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only the list property is filled, with Pagina's copy. A pager gets the total for the
            // same where filter from ListaSelAllCount.
            return new Campos_para_Validar_IndicadoresPagingModel { Campos_para_Validar_Indicadoress = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
