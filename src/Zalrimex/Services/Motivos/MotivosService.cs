/*
 * Provides CRUD, listing and paging for one int-keyed entity, mostly inherited from BaseService.
 * The class itself adds only ListaSelAll, which wraps the inherited Pagina result.
 */
namespace Zalrimex.Services.Motivos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Motivos;
    using Zalrimex.Core.Data;

    public interface IMotivosService
    {
        Motivos GetByKey(int Key, bool ConRelaciones = false);
        IList<Motivos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Motivos> SelAllComplete(bool ConRelaciones = false);
        MotivosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// The where parameter has no default value, unlike the filters on SelAll and ListaSelAll,
        /// so callers must always supply one.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Motivos entity);
        int Update(Motivos entity);
        int Update_Datos_Generales(Motivos entity);
        bool Delete(int Key);
    }

    public class MotivosService : BaseService<Motivos, int>, IMotivosService
    {
        public MotivosService(IRepository<Motivos> repository) : base(repository)
        {
        }

        public MotivosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new MotivosPagingModel { Motivoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
