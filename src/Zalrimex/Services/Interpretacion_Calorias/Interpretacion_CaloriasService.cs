/*
 * Gives callers get, list, count, insert, update, delete and paging for Interpretacion_Calorias
 * rows through IInterpretacion_CaloriasService. BaseService<Interpretacion_Calorias, int> supplies
 * all but ListaSelAll, which this class defines.
 */
namespace Zalrimex.Services.Interpretacion_Calorias
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Interpretacion_Calorias;
    using Zalrimex.Core.Data;

    public interface IInterpretacion_CaloriasService
    {
        Interpretacion_Calorias GetByKey(int Key, bool ConRelaciones = false);
        IList<Interpretacion_Calorias> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Interpretacion_Calorias> SelAllComplete(bool ConRelaciones = false);
        Interpretacion_CaloriasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Interpretacion_Calorias entity);
        int Update(Interpretacion_Calorias entity);
        int Update_Datos_Generales(Interpretacion_Calorias entity);
        bool Delete(int Key);
    }

    public class Interpretacion_CaloriasService : BaseService<Interpretacion_Calorias, int>, IInterpretacion_CaloriasService
    {
        /// <summary>
        /// No fields are kept here, since the repository lives in the base class.
        /// </summary>
        public Interpretacion_CaloriasService(IRepository<Interpretacion_Calorias> repository) : base(repository)
        {
        }

        /// <summary>
        /// Each call builds a new model around whatever Pagina returns for the same four arguments.
        /// The interface's optional defaults do not carry over to calls made on this class type.
        /// </summary>
        public Interpretacion_CaloriasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Interpretacion_CaloriasPagingModel { Interpretacion_Caloriass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
