/*
 * Interpretacion_IMC records are reached through IInterpretacion_IMCService. The class inherits
 * the key lookup, list, count and write operations from BaseService<Interpretacion_IMC, int> and
 * adds a paging wrapper.
 */
namespace Zalrimex.Services.Interpretacion_IMC
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Interpretacion_IMC;
    using Zalrimex.Core.Data;

    public interface IInterpretacion_IMCService
    {
        Interpretacion_IMC GetByKey(int Key, bool ConRelaciones = false);
        IList<Interpretacion_IMC> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Interpretacion_IMC> SelAllComplete(bool ConRelaciones = false);
        Interpretacion_IMCPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Interpretacion_IMC entity);
        int Update(Interpretacion_IMC entity);
        int Update_Datos_Generales(Interpretacion_IMC entity);
        bool Delete(int Key);
    }

    public class Interpretacion_IMCService : BaseService<Interpretacion_IMC, int>, IInterpretacion_IMCService
    {
        public Interpretacion_IMCService(IRepository<Interpretacion_IMC> repository) : base(repository)
        {
        }

        /// <summary>
        /// The four arguments go to Pagina in the same order, and its result becomes
        /// Interpretacion_IMCs on a fresh model. Called on the class, where and order have no
        /// defaults.
        /// </summary>
        public Interpretacion_IMCPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Interpretacion_IMCPagingModel { Interpretacion_IMCs = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
