/*
 * Serves Tipo_de_Sucursal records, keyed by int, through ITipo_de_SucursalService. All interface
 * members apart from ListaSelAll come from BaseService<Tipo_de_Sucursal, int>, built on the
 * injected repository.
 */
namespace Zalrimex.Services.Tipo_de_Sucursal
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_Sucursal;
    using Zalrimex.Core.Data;

    public interface ITipo_de_SucursalService
    {
        Tipo_de_Sucursal GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_Sucursal> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_Sucursal> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_SucursalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_Sucursal entity);
        int Update(Tipo_de_Sucursal entity);
        int Update_Datos_Generales(Tipo_de_Sucursal entity);
        bool Delete(int Key);
    }

    public class Tipo_de_SucursalService : BaseService<Tipo_de_Sucursal, int>, ITipo_de_SucursalService
    {
        /// <summary>
        /// Keeps nothing itself; the repository lives in the base.
        /// </summary>
        public Tipo_de_SucursalService(IRepository<Tipo_de_Sucursal> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface's empty defaults for where and order exist only on the interface, so a
        /// call typed as this class passes all four arguments. Only Tipo_de_Sucursals is set from
        /// Pagina.
        /// </summary>
        public Tipo_de_SucursalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_SucursalPagingModel { Tipo_de_Sucursals = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
