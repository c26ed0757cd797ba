/*
 * Exposes Estatus_Plan_de_Rutinas records keyed by int. The class gives its repository to
 * BaseService and writes only ListaSelAll, so GetByKey, the SelAll variants, the counts, Insert,
 * both updates and Delete come from the base.
 */
namespace Zalrimex.Services.Estatus_Plan_de_Rutinas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Plan_de_Rutinas;
    using Zalrimex.Core.Data;

    public interface IEstatus_Plan_de_RutinasService
    {
        Estatus_Plan_de_Rutinas GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Plan_de_Rutinas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Plan_de_Rutinas> SelAllComplete(bool ConRelaciones = false);
        Estatus_Plan_de_RutinasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Unlike ListaSelAll, the count takes where with no default, so callers always supply a
        /// filter string.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Estatus_Plan_de_Rutinas entity);
        int Update(Estatus_Plan_de_Rutinas entity);
        int Update_Datos_Generales(Estatus_Plan_de_Rutinas entity);
        bool Delete(int Key);
    }

    public class Estatus_Plan_de_RutinasService : BaseService<Estatus_Plan_de_Rutinas, int>, IEstatus_Plan_de_RutinasService
    {
        public Estatus_Plan_de_RutinasService(IRepository<Estatus_Plan_de_Rutinas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Puts the page from Pagina into the model's Estatus_Plan_de_Rutinass list. The empty
        /// defaults for where and order apply only when called through the interface.
        /// </summary>
        public Estatus_Plan_de_RutinasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_Plan_de_RutinasPagingModel { Estatus_Plan_de_Rutinass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
