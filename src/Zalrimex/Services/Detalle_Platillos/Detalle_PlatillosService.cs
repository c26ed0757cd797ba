/*
 * Serves Detalle_Platillos records. Most interface members are inherited from BaseService, which
 * holds the injected repository. ListaSelAll is written here and wraps the result of the inherited
 * Pagina in a new paging model.
 */
namespace Zalrimex.Services.Detalle_Platillos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Platillos;
    using Zalrimex.Core.Data;

    public interface IDetalle_PlatillosService
    {
        Detalle_Platillos GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Platillos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Platillos> SelAllComplete(bool ConRelaciones = false);
        Detalle_PlatillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Platillos entity);
        int Update(Detalle_Platillos entity);
        int Update_Datos_Generales(Detalle_Platillos entity);
        bool Delete(int Key);
    }

    /// <summary>
    /// This class adds no fields, and its only own method is ListaSelAll.
    /// </summary>
    public class Detalle_PlatillosService : BaseService<Detalle_Platillos, int>, IDetalle_PlatillosService
    {
        public Detalle_PlatillosService(IRepository<Detalle_Platillos> repository) : base(repository)
        {
        }

        /// <summary>
        /// Through the interface, where and order default to empty strings; here all four arguments
        /// are required.
        /// </summary>
        public Detalle_PlatillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_PlatillosPagingModel { Detalle_Platilloss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
