/*
 * Serves Seleccion_de_Rangos records through ISeleccion_de_RangosService.
 * BaseService<Seleccion_de_Rangos, int> supplies every interface member except ListaSelAll,
 * working over the repository the constructor receives. ListaSelAll only wraps the inherited page
 * result in a paging model.
 */
namespace Zalrimex.Services.Seleccion_de_Rangos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Seleccion_de_Rangos;
    using Zalrimex.Core.Data;

    public interface ISeleccion_de_RangosService
    {
        Seleccion_de_Rangos GetByKey(int Key, bool ConRelaciones = false);
        IList<Seleccion_de_Rangos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Seleccion_de_Rangos> SelAllComplete(bool ConRelaciones = false);
        Seleccion_de_RangosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Seleccion_de_Rangos entity);
        int Update(Seleccion_de_Rangos entity);
        int Update_Datos_Generales(Seleccion_de_Rangos entity);
        bool Delete(int Key);
    }

    public class Seleccion_de_RangosService : BaseService<Seleccion_de_Rangos, int>, ISeleccion_de_RangosService
    {
        /// <summary>
        /// The repository goes only to the base class. This class keeps no field of its own, so
        /// every read and write runs through BaseService.
        /// </summary>
        public Seleccion_de_RangosService(IRepository<Seleccion_de_Rangos> repository) : base(repository)
        {
        }

        /// <summary>
        /// All four arguments go to Pagina unchanged, and its result fills Seleccion_de_Rangoss, so
        /// any filtering or ordering happens there. A direct call must name all four, because the
        /// interface defaults do not apply here.
        /// </summary>
        public Seleccion_de_RangosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Seleccion_de_RangosPagingModel { Seleccion_de_Rangoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
