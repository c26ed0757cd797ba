/*
 * MS_Calorias records are handled through IMS_CaloriasService. All its members are inherited from
 * BaseService<MS_Calorias, int> except the paging wrapper defined here.
 */
namespace Zalrimex.Services.MS_Calorias
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Calorias;
    using Zalrimex.Core.Data;

    public interface IMS_CaloriasService
    {
        MS_Calorias GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Calorias> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Calorias> SelAllComplete(bool ConRelaciones = false);
        MS_CaloriasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Calorias entity);
        int Update(MS_Calorias entity);
        int Update_Datos_Generales(MS_Calorias entity);
        bool Delete(int Key);
    }

    public class MS_CaloriasService : BaseService<MS_Calorias, int>, IMS_CaloriasService
    {
        /// <summary>
        /// No state is kept beyond what the base class holds.
        /// </summary>
        public MS_CaloriasService(IRepository<MS_Calorias> repository) : base(repository)
        {
        }

        /// <summary>
        /// Forwards its arguments unchanged to Pagina and wraps the result. Where and order default
        /// to empty only when called through the interface.
        /// </summary>
        public MS_CaloriasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_CaloriasPagingModel { MS_Caloriass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
