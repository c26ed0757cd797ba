/*
 * Serves Periodo_del_dia records through IPeriodo_del_diaService. BaseService, keyed by int and
 * given the injected repository, supplies every interface member except ListaSelAll, which wraps
 * the inherited Pagina result in a Periodo_del_diaPagingModel.
 */
namespace Zalrimex.Services.Periodo_del_dia
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Periodo_del_dia;
    using Zalrimex.Core.Data;

    public interface IPeriodo_del_diaService
    {
        Periodo_del_dia GetByKey(int Key, bool ConRelaciones = false);
        IList<Periodo_del_dia> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Periodo_del_dia> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These defaults apply only when calling through the interface, because the class's own
        /// ListaSelAll declares none and needs all four arguments.
        /// </summary>
        Periodo_del_diaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Periodo_del_dia entity);
        int Update(Periodo_del_dia entity);
        int Update_Datos_Generales(Periodo_del_dia entity);
        bool Delete(int Key);
    }

    public class Periodo_del_diaService : BaseService<Periodo_del_dia, int>, IPeriodo_del_diaService
    {
        public Periodo_del_diaService(IRepository<Periodo_del_dia> repository) : base(repository)
        {
        }

        public Periodo_del_diaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The arguments pass to Pagina unchanged, and every other model property keeps its
            // default.
            return new Periodo_del_diaPagingModel { Periodo_del_dias = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
