/*
 * Identificaciones_Oficiales records are read, listed, paged, counted, inserted, updated and
 * deleted through IIdentificaciones_OficialesService. Everything except ListaSelAll comes from
 * BaseService<Identificaciones_Oficiales, int>, which the constructor supplies with the injected
 * repository.
 */
namespace Zalrimex.Services.Identificaciones_Oficiales
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Identificaciones_Oficiales;
    using Zalrimex.Core.Data;

    public interface IIdentificaciones_OficialesService
    {
        Identificaciones_Oficiales GetByKey(int Key, bool ConRelaciones = false);
        IList<Identificaciones_Oficiales> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Identificaciones_Oficiales> SelAllComplete(bool ConRelaciones = false);
        Identificaciones_OficialesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Identificaciones_Oficiales entity);
        int Update(Identificaciones_Oficiales entity);
        int Update_Datos_Generales(Identificaciones_Oficiales entity);
        bool Delete(int Key);
    }

    public class Identificaciones_OficialesService : BaseService<Identificaciones_Oficiales, int>, IIdentificaciones_OficialesService
    {
        public Identificaciones_OficialesService(IRepository<Identificaciones_Oficiales> repository) : base(repository)
        {
        }

        /// <summary>
        /// This signature has no defaults, so a caller holding the concrete class must pass where
        /// and order. Through the interface they default to empty strings. The result of Pagina is
        /// wrapped without change.
        /// </summary>
        public Identificaciones_OficialesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Identificaciones_OficialesPagingModel { Identificaciones_Oficialess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
