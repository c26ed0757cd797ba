/*
 * Covers Detalle_Examenes_Laboratorio records with a service built on BaseService and an injected
 * repository. Only ListaSelAll is written in this class: it places the result of the inherited
 * Pagina in the Detalle_Examenes_Laboratorios property of a new paging model. Other operations are
 * inherited.
 */
namespace Zalrimex.Services.Detalle_Examenes_Laboratorio
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Examenes_Laboratorio;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Nine operations are declared here, and the class writes just one of them.
    /// </summary>
    public interface IDetalle_Examenes_LaboratorioService
    {
        Detalle_Examenes_Laboratorio GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Examenes_Laboratorio> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Examenes_Laboratorio> SelAllComplete(bool ConRelaciones = false);
        Detalle_Examenes_LaboratorioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Examenes_Laboratorio entity);
        int Update(Detalle_Examenes_Laboratorio entity);
        int Update_Datos_Generales(Detalle_Examenes_Laboratorio entity);
        bool Delete(int Key);
    }

    public class Detalle_Examenes_LaboratorioService : BaseService<Detalle_Examenes_Laboratorio, int>, IDetalle_Examenes_LaboratorioService
    {
        public Detalle_Examenes_LaboratorioService(IRepository<Detalle_Examenes_Laboratorio> repository) : base(repository)
        {
        }

        /// <summary>
        /// Arguments reach Pagina unchanged; no checks on range or filter happen here.
        /// </summary>
        public Detalle_Examenes_LaboratorioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Examenes_LaboratorioPagingModel { Detalle_Examenes_Laboratorios = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
