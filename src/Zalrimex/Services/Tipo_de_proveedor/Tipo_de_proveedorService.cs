/*
 * Serves Tipo_de_proveedor records, keyed by int, through ITipo_de_proveedorService. All members
 * but ListaSelAll are inherited from BaseService<Tipo_de_proveedor, int>, which is built on the
 * repository passed in.
 */
namespace Zalrimex.Services.Tipo_de_proveedor
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_proveedor;
    using Zalrimex.Core.Data;

    public interface ITipo_de_proveedorService
    {
        Tipo_de_proveedor GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_proveedor> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_proveedor> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_proveedorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_proveedor entity);
        int Update(Tipo_de_proveedor entity);
        int Update_Datos_Generales(Tipo_de_proveedor entity);
        bool Delete(int Key);
    }

    public class Tipo_de_proveedorService : BaseService<Tipo_de_proveedor, int>, ITipo_de_proveedorService
    {
        /// <summary>
        /// No state here; the repository is handed straight to the base.
        /// </summary>
        public Tipo_de_proveedorService(IRepository<Tipo_de_proveedor> repository) : base(repository)
        {
        }

        /// <summary>
        /// Defaults for where and order exist only on the interface, so a call typed as this class
        /// passes them. Only Tipo_de_proveedors is set, from Pagina.
        /// </summary>
        public Tipo_de_proveedorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_proveedorPagingModel { Tipo_de_proveedors = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
