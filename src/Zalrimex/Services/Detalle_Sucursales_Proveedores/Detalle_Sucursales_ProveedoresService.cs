/*
 * Serves Detalle_Sucursales_Proveedores records. A caller obtains the class with a repository, and
 * the interface's get, list, count, insert, update and delete calls resolve to BaseService members
 * with an int key. ListaSelAll is implemented here by putting the base Pagina result into a paging
 * model.
 */
namespace Zalrimex.Services.Detalle_Sucursales_Proveedores
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Sucursales_Proveedores;
    using Zalrimex.Core.Data;

    public interface IDetalle_Sucursales_ProveedoresService
    {
        Detalle_Sucursales_Proveedores GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Sucursales_Proveedores> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Sucursales_Proveedores> SelAllComplete(bool ConRelaciones = false);
        Detalle_Sucursales_ProveedoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Unlike the listing methods, this takes where without a default, so callers must always
        /// pass the filter explicitly, even through the interface.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Detalle_Sucursales_Proveedores entity);
        int Update(Detalle_Sucursales_Proveedores entity);
        int Update_Datos_Generales(Detalle_Sucursales_Proveedores entity);
        bool Delete(int Key);
    }

    public class Detalle_Sucursales_ProveedoresService : BaseService<Detalle_Sucursales_Proveedores, int>, IDetalle_Sucursales_ProveedoresService
    {
        public Detalle_Sucursales_ProveedoresService(IRepository<Detalle_Sucursales_Proveedores> repository) : base(repository)
        {
        }

        /// <summary>
        /// Forwards all four arguments to Pagina in the order received.
        /// </summary>
        public Detalle_Sucursales_ProveedoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Sucursales_ProveedoresPagingModel { Detalle_Sucursales_Proveedoress = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
