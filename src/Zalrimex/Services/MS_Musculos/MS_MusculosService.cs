/*
 * Offers lookup, listing, paging and CRUD for one int-keyed entity. Every interface member except
 * ListaSelAll must come from BaseService. ListaSelAll only wraps the result of the inherited
 * Pagina in a new paging model.
 */
namespace Zalrimex.Services.MS_Musculos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Musculos;
    using Zalrimex.Core.Data;

    public interface IMS_MusculosService
    {
        MS_Musculos GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Musculos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Musculos> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// The filter parameter is named Where here but where on the class. A named argument must
        /// therefore be written Where: when calling through the interface and where: when calling
        /// the class directly. If omitted here, it defaults to an empty string.
        /// </summary>
        MS_MusculosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string Where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Musculos entity);
        int Update(MS_Musculos entity);
        int Update_Datos_Generales(MS_Musculos entity);
        bool Delete(int Key);
    }

    public class MS_MusculosService : BaseService<MS_Musculos, int>, IMS_MusculosService
    {
        public MS_MusculosService(IRepository<MS_Musculos> repository) : base(repository)
        {
        }

        public MS_MusculosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_MusculosPagingModel { MS_Musculoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
