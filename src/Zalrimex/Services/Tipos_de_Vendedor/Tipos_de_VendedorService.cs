/*
 * Serves Tipos_de_Vendedor records, keyed by int, through ITipos_de_VendedorService.
 * BaseService<Tipos_de_Vendedor, int> meets all members but ListaSelAll, using the repository
 * handed to the constructor.
 */
namespace Zalrimex.Services.Tipos_de_Vendedor
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipos_de_Vendedor;
    using Zalrimex.Core.Data;

    public interface ITipos_de_VendedorService
    {
        Tipos_de_Vendedor GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipos_de_Vendedor> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipos_de_Vendedor> SelAllComplete(bool ConRelaciones = false);
        Tipos_de_VendedorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipos_de_Vendedor entity);
        int Update(Tipos_de_Vendedor entity);
        int Update_Datos_Generales(Tipos_de_Vendedor entity);
        bool Delete(int Key);
    }

    public class Tipos_de_VendedorService : BaseService<Tipos_de_Vendedor, int>, ITipos_de_VendedorService
    {
        /// <summary>
        /// No fields here; all data access runs through the base's repository.
        /// </summary>
        public Tipos_de_VendedorService(IRepository<Tipos_de_Vendedor> repository) : base(repository)
        {
        }

        /// <summary>
        /// Empty defaults for where and order exist only on the interface, so class-typed calls
        /// pass them. Only Tipos_de_Vendedors is set, from Pagina.
        /// </summary>
        public Tipos_de_VendedorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipos_de_VendedorPagingModel { Tipos_de_Vendedors = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
