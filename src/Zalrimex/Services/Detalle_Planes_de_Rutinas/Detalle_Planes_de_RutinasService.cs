/*
 * Handles Detalle_Planes_de_Rutinas records with a class whose data operations are inherited from
 * BaseService over an injected repository. The one member it writes, ListaSelAll, forwards its
 * arguments to Pagina and wraps the returned list in a paging model.
 */
namespace Zalrimex.Services.Detalle_Planes_de_Rutinas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Planes_de_Rutinas;
    using Zalrimex.Core.Data;

    public interface IDetalle_Planes_de_RutinasService
    {
        Detalle_Planes_de_Rutinas GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Planes_de_Rutinas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Planes_de_Rutinas> SelAllComplete(bool ConRelaciones = false);
        Detalle_Planes_de_RutinasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Planes_de_Rutinas entity);
        int Update(Detalle_Planes_de_Rutinas entity);
        int Update_Datos_Generales(Detalle_Planes_de_Rutinas entity);
        bool Delete(int Key);
    }

    public class Detalle_Planes_de_RutinasService : BaseService<Detalle_Planes_de_Rutinas, int>, IDetalle_Planes_de_RutinasService
    {
        /// <summary>
        /// Only the repository is needed, and it goes straight to the base.
        /// </summary>
        public Detalle_Planes_de_RutinasService(IRepository<Detalle_Planes_de_Rutinas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Each call returns a new model filled through Detalle_Planes_de_Rutinass alone.
        /// </summary>
        public Detalle_Planes_de_RutinasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Planes_de_RutinasPagingModel { Detalle_Planes_de_Rutinass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
