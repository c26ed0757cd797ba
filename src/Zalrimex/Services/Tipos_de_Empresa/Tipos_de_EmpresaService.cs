/*
 * Serves Tipos_de_Empresa records, keyed by int, through ITipos_de_EmpresaService. Every member
 * but ListaSelAll is inherited from BaseService<Tipos_de_Empresa, int> over the injected
 * repository.
 */
namespace Zalrimex.Services.Tipos_de_Empresa
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipos_de_Empresa;
    using Zalrimex.Core.Data;

    public interface ITipos_de_EmpresaService
    {
        Tipos_de_Empresa GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipos_de_Empresa> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipos_de_Empresa> SelAllComplete(bool ConRelaciones = false);
        Tipos_de_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipos_de_Empresa entity);
        int Update(Tipos_de_Empresa entity);
        int Update_Datos_Generales(Tipos_de_Empresa entity);
        bool Delete(int Key);
    }

    public class Tipos_de_EmpresaService : BaseService<Tipos_de_Empresa, int>, ITipos_de_EmpresaService
    {
        /// <summary>
        /// Declares no state; the repository goes only to the base.
        /// </summary>
        public Tipos_de_EmpresaService(IRepository<Tipos_de_Empresa> repository) : base(repository)
        {
        }

        /// <summary>
        /// Defaults for where and order apply only through the interface, so a class-typed call
        /// passes them. The model's Tipos_de_Empresas alone takes the Pagina result.
        /// </summary>
        public Tipos_de_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipos_de_EmpresaPagingModel { Tipos_de_Empresas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
