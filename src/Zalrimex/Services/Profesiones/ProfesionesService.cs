/*
 * Serves Profesiones records through IProfesionesService. BaseService, keyed by int, implements
 * everything except ListaSelAll, which wraps the inherited Pagina result.
 */
namespace Zalrimex.Services.Profesiones
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Profesiones;
    using Zalrimex.Core.Data;

    public interface IProfesionesService
    {
        Profesiones GetByKey(int Key, bool ConRelaciones = false);
        IList<Profesiones> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Profesiones> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These defaults apply only when the call goes through the interface, because the class
        /// method declares none.
        /// </summary>
        ProfesionesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Profesiones entity);
        int Update(Profesiones entity);
        int Update_Datos_Generales(Profesiones entity);
        bool Delete(int Key);
    }

    public class ProfesionesService : BaseService<Profesiones, int>, IProfesionesService
    {
        public ProfesionesService(IRepository<Profesiones> repository) : base(repository)
        {
        }

        public ProfesionesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The arguments pass through unchanged, and only Profesioness is set.
            return new ProfesionesPagingModel { Profesioness = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
