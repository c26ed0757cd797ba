/*
 * Provides CRUD, listing and paging for one int-keyed entity. Every interface member except
 * ListaSelAll must be supplied by BaseService, and ListaSelAll wraps the inherited Pagina result.
 */
namespace Zalrimex.Services.Padecimientos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Padecimientos;
    using Zalrimex.Core.Data;

    public interface IPadecimientosService
    {
        Padecimientos GetByKey(int Key, bool ConRelaciones = false);
        IList<Padecimientos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Padecimientos> SelAllComplete(bool ConRelaciones = false);
        PadecimientosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Padecimientos entity);
        int Update(Padecimientos entity);
        int Update_Datos_Generales(Padecimientos entity);
        bool Delete(int Key);
    }

    public class PadecimientosService : BaseService<Padecimientos, int>, IPadecimientosService
    {
        /// <summary>
        /// The repository is handed to BaseService unchanged. The class declares no fields, so it
        /// keeps no state of its own.
        /// </summary>
        public PadecimientosService(IRepository<Padecimientos> repository) : base(repository)
        {
        }

        public PadecimientosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new PadecimientosPagingModel { Padecimientoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
