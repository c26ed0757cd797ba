/*
 * Gives callers Detalle_Resultados_Consultas records by int key, as full or filtered lists, as a
 * paged model or as a count, and lets them insert, update and delete. The base class does this
 * work, and the class here only adds the paged wrapper.
 */
namespace Zalrimex.Services.Detalle_Resultados_Consultas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Resultados_Consultas;
    using Zalrimex.Core.Data;

    public interface IDetalle_Resultados_ConsultasService
    {
        Detalle_Resultados_Consultas GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Resultados_Consultas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Resultados_Consultas> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Declares empty-string defaults, so a call such as ListaSelAll(0, 10) made through the
        /// interface passes where = "" and order = "" on to Pagina.
        /// </summary>
        Detalle_Resultados_ConsultasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Resultados_Consultas entity);
        int Update(Detalle_Resultados_Consultas entity);
        int Update_Datos_Generales(Detalle_Resultados_Consultas entity);
        bool Delete(int Key);
    }

    public class Detalle_Resultados_ConsultasService : BaseService<Detalle_Resultados_Consultas, int>, IDetalle_Resultados_ConsultasService
    {
        public Detalle_Resultados_ConsultasService(IRepository<Detalle_Resultados_Consultas> repository) : base(repository)
        {
        }

        public Detalle_Resultados_ConsultasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Resultados_ConsultasPagingModel { Detalle_Resultados_Consultass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
