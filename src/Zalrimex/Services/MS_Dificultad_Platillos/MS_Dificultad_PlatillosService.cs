/*
 * MS_Dificultad_Platillos records are read, listed, counted, paged and written through
 * IMS_Dificultad_PlatillosService. The base BaseService<MS_Dificultad_Platillos, int> provides
 * everything except the paging wrapper.
 */
namespace Zalrimex.Services.MS_Dificultad_Platillos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.MS_Dificultad_Platillos;
    using Zalrimex.Core.Data;

    public interface IMS_Dificultad_PlatillosService
    {
        MS_Dificultad_Platillos GetByKey(int Key, bool ConRelaciones = false);
        IList<MS_Dificultad_Platillos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<MS_Dificultad_Platillos> SelAllComplete(bool ConRelaciones = false);
        MS_Dificultad_PlatillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(MS_Dificultad_Platillos entity);
        int Update(MS_Dificultad_Platillos entity);
        int Update_Datos_Generales(MS_Dificultad_Platillos entity);
        bool Delete(int Key);
    }

    public class MS_Dificultad_PlatillosService : BaseService<MS_Dificultad_Platillos, int>, IMS_Dificultad_PlatillosService
    {
        /// <summary>
        /// No fields exist here, since the repository is owned by the base class.
        /// </summary>
        public MS_Dificultad_PlatillosService(IRepository<MS_Dificultad_Platillos> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns Pagina's result for the same four arguments inside a new model. Called on the
        /// class, where and order must be given, and only the interface defaults them to empty
        /// strings.
        /// </summary>
        public MS_Dificultad_PlatillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MS_Dificultad_PlatillosPagingModel { MS_Dificultad_Platilloss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
