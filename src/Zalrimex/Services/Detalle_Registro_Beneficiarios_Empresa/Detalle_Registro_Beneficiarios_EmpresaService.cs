/*
 * Provides data access for Detalle_Registro_Beneficiarios_Empresa records. Every interface member
 * except ListaSelAll is satisfied by public members inherited from BaseService with an int key,
 * and the class only builds the paging model around the base Pagina result.
 */
namespace Zalrimex.Services.Detalle_Registro_Beneficiarios_Empresa
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Registro_Beneficiarios_Empresa;
    using Zalrimex.Core.Data;

    public interface IDetalle_Registro_Beneficiarios_EmpresaService
    {
        Detalle_Registro_Beneficiarios_Empresa GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Registro_Beneficiarios_Empresa> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Registro_Beneficiarios_Empresa> SelAllComplete(bool ConRelaciones = false);
        Detalle_Registro_Beneficiarios_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Registro_Beneficiarios_Empresa entity);
        int Update(Detalle_Registro_Beneficiarios_Empresa entity);
        int Update_Datos_Generales(Detalle_Registro_Beneficiarios_Empresa entity);
        bool Delete(int Key);
    }

    public class Detalle_Registro_Beneficiarios_EmpresaService : BaseService<Detalle_Registro_Beneficiarios_Empresa, int>, IDetalle_Registro_Beneficiarios_EmpresaService
    {
        /// <summary>
        /// Passes the injected repository to the base class; nothing else is initialised here.
        /// </summary>
        public Detalle_Registro_Beneficiarios_EmpresaService(IRepository<Detalle_Registro_Beneficiarios_Empresa> repository) : base(repository)
        {
        }

        /// <summary>
        /// Fills only the Detalle_Registro_Beneficiarios_Empresas list of the model, so a caller
        /// that needs a row count gets it separately from ListaSelAllCount with the same where
        /// string.
        /// </summary>
        public Detalle_Registro_Beneficiarios_EmpresaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Registro_Beneficiarios_EmpresaPagingModel { Detalle_Registro_Beneficiarios_Empresas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
