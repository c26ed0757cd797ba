/*
 * Serves Resultados_de_Revision records. BaseService, keyed by int and built on the injected
 * repository, provides all interface members except ListaSelAll, which packages one Pagina page in
 * a paging model.
 */
namespace Zalrimex.Services.Resultados_de_Revision
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Resultados_de_Revision;
    using Zalrimex.Core.Data;

    public interface IResultados_de_RevisionService
    {
        Resultados_de_Revision GetByKey(int Key, bool ConRelaciones = false);
        IList<Resultados_de_Revision> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Resultados_de_Revision> SelAllComplete(bool ConRelaciones = false);
        Resultados_de_RevisionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Resultados_de_Revision entity);
        int Update(Resultados_de_Revision entity);
        int Update_Datos_Generales(Resultados_de_Revision entity);
        bool Delete(int Key);
    }

    public class Resultados_de_RevisionService : BaseService<Resultados_de_Revision, int>, IResultados_de_RevisionService
    {
        /// <summary>
        /// The repository is handed to BaseService, and this class declares no fields of its own.
        /// </summary>
        public Resultados_de_RevisionService(IRepository<Resultados_de_Revision> repository) : base(repository)
        {
        }

        public Resultados_de_RevisionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Puts the inherited Pagina result into Resultados_de_Revisions, with the name as it
            // stands, and leaves the other model properties at their defaults.
            return new Resultados_de_RevisionPagingModel { Resultados_de_Revisions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
