/*
 * Gives callers CRUD, listing and paging for one entity keyed by int. All of it is inherited from
 * BaseService except ListaSelAll, which forwards its four arguments to the inherited Pagina and
 * stores the result in a paging model.
 */
namespace Zalrimex.Services.MS_Padecimientos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Padecimientos;
    using Zalrimex.Core.Data;

    public interface IMS_PadecimientosService
    {
        MS_Padecimientos GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Padecimientos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Padecimientos> SelAllComplete(bool ConRelaciones = false);
        MS_PadecimientosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Padecimientos entity);
        int Update(MS_Padecimientos entity);
        int Update_Datos_Generales(MS_Padecimientos entity);
        bool Delete(int Key);
    }

    public class MS_PadecimientosService : BaseService<MS_Padecimientos, int>, IMS_PadecimientosService
    {
        /// <summary>
        /// The repository goes to the base unchanged. This class declares no fields, so every data
        /// operation runs through BaseService.
        /// </summary>
        public MS_PadecimientosService(IRepository<MS_Padecimientos> repository) : base(repository)
        {
        }

        public MS_PadecimientosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_PadecimientosPagingModel { MS_Padecimientoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
