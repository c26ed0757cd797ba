/*
 * Serves Especialidades records. The interface's lookups, lists, count, insert, updates and delete
 * come from the inherited BaseService keyed by int, and the class adds the paged listing.
 */
namespace Zalrimex.Services.Especialidades
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Especialidades;
    using Zalrimex.Core.Data;

    public interface IEspecialidadesService
    {
        Especialidades GetByKey(int Key, bool ConRelaciones = false);
        /// <summary>
        /// Named arguments let a caller filter without repeating the first default, as in
        /// SelAll(where: w).
        /// </summary>
        IList<Especialidades> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Especialidades> SelAllComplete(bool ConRelaciones = false);
        EspecialidadesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Especialidades entity);
        int Update(Especialidades entity);
        int Update_Datos_Generales(Especialidades entity);
        bool Delete(int Key);
    }

    public class EspecialidadesService : BaseService<Especialidades, int>, IEspecialidadesService
    {
        public EspecialidadesService(IRepository<Especialidades> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps the Pagina result in a new EspecialidadesPagingModel as Especialidadess.
        /// </summary>
        public EspecialidadesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new EspecialidadesPagingModel { Especialidadess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
