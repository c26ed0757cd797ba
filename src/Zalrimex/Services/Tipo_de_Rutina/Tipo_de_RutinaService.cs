/*
 * Serves Tipo_de_Rutina records, keyed by int, through ITipo_de_RutinaService. The class adds only
 * ListaSelAll. BaseService<Tipo_de_Rutina, int> supplies every other member over the injected
 * repository.
 */
namespace Zalrimex.Services.Tipo_de_Rutina
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_Rutina;
    using Zalrimex.Core.Data;

    public interface ITipo_de_RutinaService
    {
        Tipo_de_Rutina GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_Rutina> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_Rutina> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_RutinaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// where must always be passed, as it has no default.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_Rutina entity);
        int Update(Tipo_de_Rutina entity);
        int Update_Datos_Generales(Tipo_de_Rutina entity);
        bool Delete(int Key);
    }

    public class Tipo_de_RutinaService : BaseService<Tipo_de_Rutina, int>, ITipo_de_RutinaService
    {
        public Tipo_de_RutinaService(IRepository<Tipo_de_Rutina> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface's empty defaults for where and order do not carry over to calls typed as
        /// the class. The Pagina result fills only Tipo_de_Rutinas.
        /// </summary>
        public Tipo_de_RutinaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_RutinaPagingModel { Tipo_de_Rutinas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
