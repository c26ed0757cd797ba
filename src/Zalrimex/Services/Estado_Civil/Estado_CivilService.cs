/*
 * Serves Estado_Civil records, with reads, counts and writes inherited from BaseService keyed by
 * int and one local method that pages results into an Estado_CivilPagingModel.
 */
namespace Zalrimex.Services.Estado_Civil
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estado_Civil;
    using Zalrimex.Core.Data;

    public interface IEstado_CivilService
    {
        Estado_Civil GetByKey(int Key, bool ConRelaciones = false);
        IList<Estado_Civil> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estado_Civil> SelAllComplete(bool ConRelaciones = false);
        Estado_CivilPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// ListaSelAllCount has no default for where, so even a call through the interface must
        /// pass it.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Estado_Civil entity);
        int Update(Estado_Civil entity);
        int Update_Datos_Generales(Estado_Civil entity);
        bool Delete(int Key);
    }

    public class Estado_CivilService : BaseService<Estado_Civil, int>, IEstado_CivilService
    {
        public Estado_CivilService(IRepository<Estado_Civil> repository) : base(repository)
        {
        }

        public Estado_CivilPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Arguments reach Pagina in the same order they arrive.
            return new Estado_CivilPagingModel { Estado_Civils = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
