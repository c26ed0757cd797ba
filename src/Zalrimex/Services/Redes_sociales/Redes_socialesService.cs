/*
 * Serves Redes_sociales records through IRedes_socialesService. BaseService, keyed by int,
 * implements every member except ListaSelAll, which wraps one Pagina page in a paging model.
 */
namespace Zalrimex.Services.Redes_sociales
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Redes_sociales;
    using Zalrimex.Core.Data;

    public interface IRedes_socialesService
    {
        Redes_sociales GetByKey(int Key, bool ConRelaciones = false);
        IList<Redes_sociales> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Redes_sociales> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These defaults apply only when calling through the interface, because the class version
        /// has none.
        /// </summary>
        Redes_socialesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Redes_sociales entity);
        int Update(Redes_sociales entity);
        int Update_Datos_Generales(Redes_sociales entity);
        bool Delete(int Key);
    }

    public class Redes_socialesService : BaseService<Redes_sociales, int>, IRedes_socialesService
    {
        public Redes_socialesService(IRepository<Redes_sociales> repository) : base(repository)
        {
        }

        public Redes_socialesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Arguments pass through unchanged, and only Redes_socialess is set.
            return new Redes_socialesPagingModel { Redes_socialess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
