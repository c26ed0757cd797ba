/*
 * Wraps BaseService<Indicadores_Laboratorio, int> behind IIndicadores_LaboratorioService, so
 * callers see get-by-key, list, count, insert, update, delete and paging. Only ListaSelAll is
 * written here, and the rest must resolve to inherited public members.
 */
namespace Zalrimex.Services.Indicadores_Laboratorio
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Indicadores_Laboratorio;
    using Zalrimex.Core.Data;

    public interface IIndicadores_LaboratorioService
    {
        Indicadores_Laboratorio GetByKey(int Key, bool ConRelaciones = false);
        IList<Indicadores_Laboratorio> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Indicadores_Laboratorio> SelAllComplete(bool ConRelaciones = false);
        Indicadores_LaboratorioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Indicadores_Laboratorio entity);
        int Update(Indicadores_Laboratorio entity);
        int Update_Datos_Generales(Indicadores_Laboratorio entity);
        bool Delete(int Key);
    }

    public class Indicadores_LaboratorioService : BaseService<Indicadores_Laboratorio, int>, IIndicadores_LaboratorioService
    {
        public Indicadores_LaboratorioService(IRepository<Indicadores_Laboratorio> repository) : base(repository)
        {
        }

        /// <summary>
        /// Optional values on the interface declaration are chosen at compile time from the static
        /// type. This signature therefore needs all four arguments when called on the class itself.
        /// The paged result of Pagina is returned inside a new model.
        /// </summary>
        public Indicadores_LaboratorioPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Indicadores_LaboratorioPagingModel { Indicadores_Laboratorios = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
