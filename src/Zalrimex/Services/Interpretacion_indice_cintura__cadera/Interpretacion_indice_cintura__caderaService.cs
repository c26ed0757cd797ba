/*
 * Interpretacion_indice_cintura__cadera records are read, listed, counted, paged and written
 * through IInterpretacion_indice_cintura__caderaService. Apart from ListaSelAll, each interface
 * member is met by a public member inherited from
 * BaseService<Interpretacion_indice_cintura__cadera, int>, which works on the repository passed to
 * the constructor.
 */
namespace Zalrimex.Services.Interpretacion_indice_cintura__cadera
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Interpretacion_indice_cintura__cadera;
    using Zalrimex.Core.Data;

    public interface IInterpretacion_indice_cintura__caderaService
    {
        Interpretacion_indice_cintura__cadera GetByKey(int Key, bool ConRelaciones = false);
        IList<Interpretacion_indice_cintura__cadera> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Interpretacion_indice_cintura__cadera> SelAllComplete(bool ConRelaciones = false);
        Interpretacion_indice_cintura__caderaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Interpretacion_indice_cintura__cadera entity);
        int Update(Interpretacion_indice_cintura__cadera entity);
        int Update_Datos_Generales(Interpretacion_indice_cintura__cadera entity);
        bool Delete(int Key);
    }

    public class Interpretacion_indice_cintura__caderaService : BaseService<Interpretacion_indice_cintura__cadera, int>, IInterpretacion_indice_cintura__caderaService
    {
        public Interpretacion_indice_cintura__caderaService(IRepository<Interpretacion_indice_cintura__cadera> repository) : base(repository)
        {
        }

        /// <summary>
        /// The result of Pagina is returned inside a new model, and the arguments are passed as
        /// received with no checks on them. Where and order are required on the class, and the
        /// interface alone makes them optional.
        /// </summary>
        public Interpretacion_indice_cintura__caderaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Interpretacion_indice_cintura__caderaPagingModel { Interpretacion_indice_cintura__caderas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
