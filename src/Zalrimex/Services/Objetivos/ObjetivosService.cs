/*
 * Provides CRUD, listing and paging for one int-keyed entity, nearly all inherited from
 * BaseService. ListaSelAll is the only member written here; it wraps the inherited Pagina result.
 */
namespace Zalrimex.Services.Objetivos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Objetivos;
    using Zalrimex.Core.Data;

    public interface IObjetivosService
    {
        Objetivos GetByKey(int Key, bool ConRelaciones = false);
        IList<Objetivos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Objetivos> SelAllComplete(bool ConRelaciones = false);
        ObjetivosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Objetivos entity);
        int Update(Objetivos entity);
        int Update_Datos_Generales(Objetivos entity);
        bool Delete(int Key);
    }

    public class ObjetivosService : BaseService<Objetivos, int>, IObjetivosService
    {
        public ObjetivosService(IRepository<Objetivos> repository) : base(repository)
        {
        }

        /// <summary>
        /// Only the collection property is set in the initializer, and it receives Pagina's return
        /// value directly.
        /// </summary>
        public ObjetivosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new ObjetivosPagingModel { Objetivoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
