/*
 * Serves Resultados_IMC records through IResultados_IMCService. BaseService, keyed by int,
 * implements every member except ListaSelAll, which wraps one inherited Pagina page.
 */
namespace Zalrimex.Services.Resultados_IMC
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Resultados_IMC;
    using Zalrimex.Core.Data;

    public interface IResultados_IMCService
    {
        Resultados_IMC GetByKey(int Key, bool ConRelaciones = false);
        IList<Resultados_IMC> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Resultados_IMC> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These defaults are used only when calling through the interface, because the class's
        /// method declares none.
        /// </summary>
        Resultados_IMCPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Resultados_IMC entity);
        int Update(Resultados_IMC entity);
        int Update_Datos_Generales(Resultados_IMC entity);
        bool Delete(int Key);
    }

    public class Resultados_IMCService : BaseService<Resultados_IMC, int>, IResultados_IMCService
    {
        public Resultados_IMCService(IRepository<Resultados_IMC> repository) : base(repository)
        {
        }

        public Resultados_IMCPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Arguments pass through unchanged, and only Resultados_IMCs is set.
            return new Resultados_IMCPagingModel { Resultados_IMCs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
