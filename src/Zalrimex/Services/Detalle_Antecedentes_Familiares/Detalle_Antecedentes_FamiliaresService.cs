/*
 * Serves the Detalle_Antecedentes_Familiares catalog. The service inherits everything except
 * ListaSelAll from BaseService with int keys, and each call goes straight to
 * IRepository<Detalle_Antecedentes_Familiares>. Its interface also exposes the two-string SelAll
 * overload.
 */
namespace Zalrimex.Services.Detalle_Antecedentes_Familiares
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Antecedentes_Familiares;
    using Zalrimex.Core.Data;

    public interface IDetalle_Antecedentes_FamiliaresService
    {
        Detalle_Antecedentes_Familiares GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Antecedentes_Familiares> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// Bound to BaseService.SelAll(string, string), which calls SelAll(false, where, order), so
        /// relations are never loaded. A call with two strings picks this overload, because a
        /// string cannot bind to the bool parameter of the other one.
        /// </summary>
        IList<Detalle_Antecedentes_Familiares> SelAll(string where, string order);
        IList<Detalle_Antecedentes_Familiares> SelAllComplete(bool ConRelaciones = false);
        Detalle_Antecedentes_FamiliaresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Antecedentes_Familiares entity);
        int Update(Detalle_Antecedentes_Familiares entity);
        int Update_Datos_Generales(Detalle_Antecedentes_Familiares entity);
        bool Delete(int Key);
    }

    public class Detalle_Antecedentes_FamiliaresService : BaseService<Detalle_Antecedentes_Familiares, int>, IDetalle_Antecedentes_FamiliaresService
    {
        public Detalle_Antecedentes_FamiliaresService(IRepository<Detalle_Antecedentes_Familiares> repository) : base(repository)
        {
        }

        public Detalle_Antecedentes_FamiliaresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Fills only the list property, with the new List<T> that Pagina copies from the
            // repository page.
            return new Detalle_Antecedentes_FamiliaresPagingModel { Detalle_Antecedentes_Familiaress = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
