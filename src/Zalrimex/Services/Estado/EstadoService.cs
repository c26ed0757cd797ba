/*
 * Exposes Estado records through IEstadoService. BaseService with an int key implements the data
 * members, and the class builds the paged model.
 */
namespace Zalrimex.Services.Estado
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estado;
    using Zalrimex.Core.Data;

    public interface IEstadoService
    {
        Estado GetByKey(int Key, bool ConRelaciones = false);
        IList<Estado> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estado> SelAllComplete(bool ConRelaciones = false);
        EstadoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estado entity);
        int Update(Estado entity);
        int Update_Datos_Generales(Estado entity);
        bool Delete(int Key);
    }

    public class EstadoService : BaseService<Estado, int>, IEstadoService
    {
        /// <summary>
        /// The constructor only forwards its repository to BaseService.
        /// </summary>
        public EstadoService(IRepository<Estado> repository) : base(repository)
        {
        }

        /// <summary>
        /// Sets Estados on a fresh EstadoPagingModel from Pagina and leaves everything else at its
        /// default.
        /// </summary>
        public EstadoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new EstadoPagingModel { Estados = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
