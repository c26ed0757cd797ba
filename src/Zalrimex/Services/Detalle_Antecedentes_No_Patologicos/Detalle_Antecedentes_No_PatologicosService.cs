/*
 * Serves the Detalle_Antecedentes_No_Patologicos catalog. Lookups, listings, counts and writes
 * come from BaseService with int keys, each a single forwarded call on the injected IRepository.
 * The class implements ListaSelAll by wrapping one page in its paging model.
 */
namespace Zalrimex.Services.Detalle_Antecedentes_No_Patologicos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Antecedentes_No_Patologicos;
    using Zalrimex.Core.Data;

    public interface IDetalle_Antecedentes_No_PatologicosService
    {
        Detalle_Antecedentes_No_Patologicos GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Antecedentes_No_Patologicos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// Maps to BaseService.SelAllComplete(bool), which calls IRepository.Select with empty
        /// where and order. Only the relations flag varies.
        /// </summary>
        IList<Detalle_Antecedentes_No_Patologicos> SelAllComplete(bool ConRelaciones = false);
        Detalle_Antecedentes_No_PatologicosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Antecedentes_No_Patologicos entity);
        int Update(Detalle_Antecedentes_No_Patologicos entity);
        int Update_Datos_Generales(Detalle_Antecedentes_No_Patologicos entity);
        bool Delete(int Key);
    }

    public class Detalle_Antecedentes_No_PatologicosService : BaseService<Detalle_Antecedentes_No_Patologicos, int>, IDetalle_Antecedentes_No_PatologicosService
    {
        public Detalle_Antecedentes_No_PatologicosService(IRepository<Detalle_Antecedentes_No_Patologicos> repository) : base(repository)
        {
        }

        public Detalle_Antecedentes_No_PatologicosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only the list property is set. ListaSelAllCount with the same where string gives the
            // total that goes with this page.
            return new Detalle_Antecedentes_No_PatologicosPagingModel { Detalle_Antecedentes_No_Patologicoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
