/*
 * Serves Detalle_Codigos_de_Referencia_Vendedores records over a repository handed to BaseService
 * at construction. The class itself writes only ListaSelAll, which forwards the range, filter and
 * order arguments to the inherited Pagina and returns them inside a new paging model. The
 * remaining members are inherited.
 */
namespace Zalrimex.Services.Detalle_Codigos_de_Referencia_Vendedores
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Codigos_de_Referencia_Vendedores;
    using Zalrimex.Core.Data;

    /// <summary>
    /// This is the contract callers depend on. The concrete class writes ListaSelAll itself and
    /// gets the other eight members from BaseService.
    /// </summary>
    public interface IDetalle_Codigos_de_Referencia_VendedoresService
    {
        Detalle_Codigos_de_Referencia_Vendedores GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Codigos_de_Referencia_Vendedores> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Codigos_de_Referencia_Vendedores> SelAllComplete(bool ConRelaciones = false);
        Detalle_Codigos_de_Referencia_VendedoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Codigos_de_Referencia_Vendedores entity);
        int Update(Detalle_Codigos_de_Referencia_Vendedores entity);
        int Update_Datos_Generales(Detalle_Codigos_de_Referencia_Vendedores entity);
        bool Delete(int Key);
    }

    public class Detalle_Codigos_de_Referencia_VendedoresService : BaseService<Detalle_Codigos_de_Referencia_Vendedores, int>, IDetalle_Codigos_de_Referencia_VendedoresService
    {
        public Detalle_Codigos_de_Referencia_VendedoresService(IRepository<Detalle_Codigos_de_Referencia_Vendedores> repository) : base(repository)
        {
        }

        /// <summary>
        /// Called through the concrete type, all four arguments are required, since the interface's
        /// defaults do not carry over to this declaration.
        /// </summary>
        public Detalle_Codigos_de_Referencia_VendedoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Codigos_de_Referencia_VendedoresPagingModel { Detalle_Codigos_de_Referencia_Vendedoress = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
