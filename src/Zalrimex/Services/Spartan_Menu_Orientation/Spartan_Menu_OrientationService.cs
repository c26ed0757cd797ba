/*
 * Serves Spartan_Menu_Orientation records keyed by short. Reads, ListaSelAllCount, Insert and
 * Update come from BaseService and the interface declares no Delete; ListaSelAll forwards its four
 * arguments to Pagina and sets only Spartan_Menu_Orientations on the returned model.
 */
namespace Zalrimex.Services.Spartan_Menu_Orientation
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Menu_Orientation;
    using Zalrimex.Core.Data;

    public interface ISpartan_Menu_OrientationService
    {
        Spartan_Menu_Orientation GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Menu_Orientation> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Menu_Orientation> SelAllComplete(bool ConRelaciones = false);
        Spartan_Menu_OrientationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// where is required here, even though ListaSelAll and SelAll default it to "".
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Spartan_Menu_Orientation entity);
        int Update(Spartan_Menu_Orientation entity);
    }

    public class Spartan_Menu_OrientationService : BaseService<Spartan_Menu_Orientation, short>, ISpartan_Menu_OrientationService
    {
        /// <summary>
        /// Holds no state; the repository is only passed to the base.
        /// </summary>
        public Spartan_Menu_OrientationService(IRepository<Spartan_Menu_Orientation> repository) : base(repository)
        {
        }

        public Spartan_Menu_OrientationPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Menu_OrientationPagingModel { Spartan_Menu_Orientations = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
