/*
 * MR_Padecimientos data goes through IMR_PadecimientosService. BaseService<MR_Padecimientos, int>
 * implements all of it except ListaSelAll, which wraps paging results.
 */
namespace Zalrimex.Services.MR_Padecimientos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MR_Padecimientos;
    using Zalrimex.Core.Data;

    public interface IMR_PadecimientosService
    {
        MR_Padecimientos GetByKey(int Key, bool ConRelaciones = false);
        IList<MR_Padecimientos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MR_Padecimientos> SelAllComplete(bool ConRelaciones = false);
        MR_PadecimientosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MR_Padecimientos entity);
        int Update(MR_Padecimientos entity);
        int Update_Datos_Generales(MR_Padecimientos entity);
        bool Delete(int Key);
    }

    public class MR_PadecimientosService : BaseService<MR_Padecimientos, int>, IMR_PadecimientosService
    {
        public MR_PadecimientosService(IRepository<MR_Padecimientos> repository) : base(repository)
        {
        }

        /// <summary>
        /// Passes the caller's values unchanged to Pagina and returns its result in a fresh model.
        /// The empty-string defaults for where and order exist only on the interface, so calls on
        /// the class must supply them.
        /// </summary>
        public MR_PadecimientosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MR_PadecimientosPagingModel { MR_Padecimientoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
