/*
 * Offers Dificultad_de_platillos records by key, as lists, as pages and as counts, along with
 * insert, update and delete. BaseService keyed by int does the work, and the class adds only
 * ListaSelAll.
 */
namespace Zalrimex.Services.Dificultad_de_platillos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Dificultad_de_platillos;
    using Zalrimex.Core.Data;

    public interface IDificultad_de_platillosService
    {
        Dificultad_de_platillos GetByKey(int Key, bool ConRelaciones = false);
        IList<Dificultad_de_platillos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Dificultad_de_platillos> SelAllComplete(bool ConRelaciones = false);
        Dificultad_de_platillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Dificultad_de_platillos entity);
        int Update(Dificultad_de_platillos entity);
        int Update_Datos_Generales(Dificultad_de_platillos entity);
        bool Delete(int Key);
    }

    /// <summary>
    /// Inheriting BaseService supplies the public members that satisfy the interface, so the
    /// interface and base signatures must stay in step.
    /// </summary>
    public class Dificultad_de_platillosService : BaseService<Dificultad_de_platillos, int>, IDificultad_de_platillosService
    {
        public Dificultad_de_platillosService(IRepository<Dificultad_de_platillos> repository) : base(repository)
        {
        }

        /// <summary>
        /// Filters and ordering are passed through untouched to Pagina.
        /// </summary>
        public Dificultad_de_platillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Dificultad_de_platillosPagingModel { Dificultad_de_platilloss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
