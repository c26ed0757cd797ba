/*
 * Serves Respuesta_Logica records. Beyond the usual members, the interface also declares a
 * two-string SelAll overload, which BaseService must provide because this class declares only
 * ListaSelAll.
 */
namespace Zalrimex.Services.Respuesta_Logica
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Respuesta_Logica;
    using Zalrimex.Core.Data;

    public interface IRespuesta_LogicaService
    {
        Respuesta_Logica GetByKey(int Key, bool ConRelaciones = false);
        IList<Respuesta_Logica> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        /// <summary>
        /// A call with two strings binds to this overload, while SelAll() with no arguments binds
        /// to the bool-first overload above.
        /// </summary>
        IList<Respuesta_Logica> SelAll(string where, string order);
        IList<Respuesta_Logica> SelAllComplete(bool ConRelaciones = false);
        Respuesta_LogicaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Respuesta_Logica entity);
        int Update(Respuesta_Logica entity);
        int Update_Datos_Generales(Respuesta_Logica entity);
        bool Delete(int Key);
    }

    public class Respuesta_LogicaService : BaseService<Respuesta_Logica, int>, IRespuesta_LogicaService
    {
        public Respuesta_LogicaService(IRepository<Respuesta_Logica> repository) : base(repository)
        {
        }

        /// <summary>
        /// The concrete method has no defaults, so the interface's empty strings apply only through
        /// IRespuesta_LogicaService. The arguments pass to Pagina unchanged.
        /// </summary>
        public Respuesta_LogicaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Respuesta_LogicaPagingModel { Respuesta_Logicas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
