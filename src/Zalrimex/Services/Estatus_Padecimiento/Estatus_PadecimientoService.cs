/*
 * Serves Estatus_Padecimiento records keyed by int. The interface names the operations callers
 * use. The class hands its repository to BaseService and implements only ListaSelAll, so the
 * remaining members are inherited.
 */
namespace Zalrimex.Services.Estatus_Padecimiento
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Padecimiento;
    using Zalrimex.Core.Data;

    public interface IEstatus_PadecimientoService
    {
        Estatus_Padecimiento GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Padecimiento> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Padecimiento> SelAllComplete(bool ConRelaciones = false);
        Estatus_PadecimientoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estatus_Padecimiento entity);
        int Update(Estatus_Padecimiento entity);
        int Update_Datos_Generales(Estatus_Padecimiento entity);
        bool Delete(int Key);
    }

    public class Estatus_PadecimientoService : BaseService<Estatus_Padecimiento, int>, IEstatus_PadecimientoService
    {
        public Estatus_PadecimientoService(IRepository<Estatus_Padecimiento> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps the rows from the inherited Pagina in the model's Estatus_Padecimientos list.
        /// Where and order are optional only through the interface; this signature gives them no
        /// defaults.
        /// </summary>
        public Estatus_PadecimientoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_PadecimientoPagingModel { Estatus_Padecimientos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
