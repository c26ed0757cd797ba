/*
 * Exposes Estatus records through IEstatusService. BaseService with an int key provides the data
 * members, and the class wraps paged results in an EstatusPagingModel.
 */
namespace Zalrimex.Services.Estatus
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus;
    using Zalrimex.Core.Data;

    public interface IEstatusService
    {
        Estatus GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus> SelAllComplete(bool ConRelaciones = false);
        EstatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estatus entity);
        int Update(Estatus entity);
        /// <summary>
        /// Has the same signature as Update; which fields each writes is settled in the base class.
        /// </summary>
        int Update_Datos_Generales(Estatus entity);
        bool Delete(int Key);
    }

    public class EstatusService : BaseService<Estatus, int>, IEstatusService
    {
        public EstatusService(IRepository<Estatus> repository) : base(repository)
        {
        }

        public EstatusPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Estatuss holds whatever Pagina returns; no count is filled in here.
            return new EstatusPagingModel { Estatuss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
