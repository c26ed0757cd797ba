/*
 * Serves Semanas records through ISemanasService. BaseService<Semanas, int> supplies the key
 * lookup, the lists, the count and the write members, so the class defines only a constructor and
 * ListaSelAll, which packs the Pagina result into a SemanasPagingModel.
 */
namespace Zalrimex.Services.Semanas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Semanas;
    using Zalrimex.Core.Data;

    public interface ISemanasService
    {
        Semanas GetByKey(int Key, bool ConRelaciones = false);
        IList<Semanas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Semanas> SelAllComplete(bool ConRelaciones = false);
        SemanasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Unlike ListaSelAll, the count has no default filter, so every caller passes where, even
        /// when it is empty.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Semanas entity);
        int Update(Semanas entity);
        int Update_Datos_Generales(Semanas entity);
        bool Delete(int Key);
    }

    public class SemanasService : BaseService<Semanas, int>, ISemanasService
    {
        public SemanasService(IRepository<Semanas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Nothing is done to the arguments before they reach Pagina. The interface defaults supply
        /// "" for where and order only on calls made through ISemanasService.
        /// </summary>
        public SemanasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new SemanasPagingModel { Semanass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
