/*
 * Offers key lookup, listing, counting, paging, insert, update and delete of
 * Interpretacion_consumo_de_agua records via IInterpretacion_consumo_de_aguaService. Only
 * ListaSelAll is defined here. The class compiles only because
 * BaseService<Interpretacion_consumo_de_agua, int> provides matching public members for the rest.
 */
namespace Zalrimex.Services.Interpretacion_consumo_de_agua
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Interpretacion_consumo_de_agua;
    using Zalrimex.Core.Data;

    public interface IInterpretacion_consumo_de_aguaService
    {
        Interpretacion_consumo_de_agua GetByKey(int Key, bool ConRelaciones = false);
        IList<Interpretacion_consumo_de_agua> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Interpretacion_consumo_de_agua> SelAllComplete(bool ConRelaciones = false);
        Interpretacion_consumo_de_aguaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Interpretacion_consumo_de_agua entity);
        int Update(Interpretacion_consumo_de_agua entity);
        int Update_Datos_Generales(Interpretacion_consumo_de_agua entity);
        bool Delete(int Key);
    }

    public class Interpretacion_consumo_de_aguaService : BaseService<Interpretacion_consumo_de_agua, int>, IInterpretacion_consumo_de_aguaService
    {
        /// <summary>
        /// The injected repository goes to the base constructor, and this class holds nothing.
        /// </summary>
        public Interpretacion_consumo_de_aguaService(IRepository<Interpretacion_consumo_de_agua> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns a new model on each call whose only assigned property is the Pagina result. The
        /// empty-string defaults for where and order apply only through the interface.
        /// </summary>
        public Interpretacion_consumo_de_aguaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Interpretacion_consumo_de_aguaPagingModel { Interpretacion_consumo_de_aguas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
