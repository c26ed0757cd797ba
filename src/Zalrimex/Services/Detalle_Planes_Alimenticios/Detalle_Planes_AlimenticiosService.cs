/*
 * Serves Detalle_Planes_Alimenticios records. The interface is met mostly by members inherited
 * from BaseService over the injected repository. ListaSelAll is written here: it calls the
 * inherited Pagina with its four arguments and returns the list wrapped in a new paging model.
 */
namespace Zalrimex.Services.Detalle_Planes_Alimenticios
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Planes_Alimenticios;
    using Zalrimex.Core.Data;

    public interface IDetalle_Planes_AlimenticiosService
    {
        Detalle_Planes_Alimenticios GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Planes_Alimenticios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Planes_Alimenticios> SelAllComplete(bool ConRelaciones = false);
        Detalle_Planes_AlimenticiosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Planes_Alimenticios entity);
        int Update(Detalle_Planes_Alimenticios entity);
        int Update_Datos_Generales(Detalle_Planes_Alimenticios entity);
        bool Delete(int Key);
    }

    /// <summary>
    /// The int type argument matches the int keys taken by GetByKey and Delete.
    /// </summary>
    public class Detalle_Planes_AlimenticiosService : BaseService<Detalle_Planes_Alimenticios, int>, IDetalle_Planes_AlimenticiosService
    {
        public Detalle_Planes_AlimenticiosService(IRepository<Detalle_Planes_Alimenticios> repository) : base(repository)
        {
        }

        /// <summary>
        /// Defaults for where and order exist only on the interface declaration, not on this one.
        /// </summary>
        public Detalle_Planes_AlimenticiosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Planes_AlimenticiosPagingModel { Detalle_Planes_Alimenticioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
