/*
 * Serves Semanas_Planes records through ISemanas_PlanesService. Lookups, lists, counts and writes
 * keyed by int come from BaseService<Semanas_Planes, int>, which holds the injected repository.
 * The class adds only ListaSelAll, returning Pagina's result inside a Semanas_PlanesPagingModel.
 */
namespace Zalrimex.Services.Semanas_Planes
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Semanas_Planes;
    using Zalrimex.Core.Data;

    public interface ISemanas_PlanesService
    {
        /// <summary>
        /// ConRelaciones defaults to false. What it changes is decided inside BaseService, which
        /// supplies this member.
        /// </summary>
        Semanas_Planes GetByKey(int Key, bool ConRelaciones = false);
        IList<Semanas_Planes> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Semanas_Planes> SelAllComplete(bool ConRelaciones = false);
        Semanas_PlanesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Semanas_Planes entity);
        int Update(Semanas_Planes entity);
        int Update_Datos_Generales(Semanas_Planes entity);
        bool Delete(int Key);
    }

    public class Semanas_PlanesService : BaseService<Semanas_Planes, int>, ISemanas_PlanesService
    {
        public Semanas_PlanesService(IRepository<Semanas_Planes> repository) : base(repository)
        {
        }

        /// <summary>
        /// The where and order defaults from the interface are missing here, so a call on the
        /// concrete type needs all four values. The arguments are forwarded to Pagina unchanged.
        /// </summary>
        public Semanas_PlanesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Semanas_PlanesPagingModel { Semanas_Planess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
