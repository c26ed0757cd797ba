/*
 * Handles Detalle_Contactos_Empresa records. Lookup, listing, counting, insert, update and delete
 * are inherited from BaseService, which is bound to the injected repository. The one member
 * written here, ListaSelAll, wraps the inherited Pagina result in a paging model.
 */
namespace Zalrimex.Services.Detalle_Contactos_Empresa
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Contactos_Empresa;
    using Zalrimex.Core.Data;

    public interface IDetalle_Contactos_EmpresaService
    {
        Detalle_Contactos_Empresa GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Contactos_Empresa> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Contactos_Empresa> SelAllComplete(bool ConRelaciones = false);
        Detalle_Contactos_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Contactos_Empresa entity);
        int Update(Detalle_Contactos_Empresa entity);
        int Update_Datos_Generales(Detalle_Contactos_Empresa entity);
        bool Delete(int Key);
    }

    public class Detalle_Contactos_EmpresaService : BaseService<Detalle_Contactos_Empresa, int>, IDetalle_Contactos_EmpresaService
    {
        /// <summary>
        /// Only the repository is taken, and it is passed to the base unchanged.
        /// </summary>
        public Detalle_Contactos_EmpresaService(IRepository<Detalle_Contactos_Empresa> repository) : base(repository)
        {
        }

        /// <summary>
        /// The method sets only the list property of the model; ListaSelAllCount is a separate call
        /// that takes the where filter but no order or range.
        /// </summary>
        public Detalle_Contactos_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Contactos_EmpresaPagingModel { Detalle_Contactos_Empresas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
