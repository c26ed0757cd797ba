/*
 * Serves Dias_de_la_semana records through an interface whose data calls are implemented by the
 * inherited BaseService with an int key. The class contributes only the constructor, which hands
 * the repository to the base, and the method that builds the paging model.
 */
namespace Zalrimex.Services.Dias_de_la_semana
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Dias_de_la_semana;
    using Zalrimex.Core.Data;

    public interface IDias_de_la_semanaService
    {
        Dias_de_la_semana GetByKey(int Key, bool ConRelaciones = false);
        IList<Dias_de_la_semana> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Dias_de_la_semana> SelAllComplete(bool ConRelaciones = false);
        Dias_de_la_semanaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Dias_de_la_semana entity);
        int Update(Dias_de_la_semana entity);
        int Update_Datos_Generales(Dias_de_la_semana entity);
        bool Delete(int Key);
    }

    public class Dias_de_la_semanaService : BaseService<Dias_de_la_semana, int>, IDias_de_la_semanaService
    {
        public Dias_de_la_semanaService(IRepository<Dias_de_la_semana> repository) : base(repository)
        {
        }

        /// <summary>
        /// Each call allocates a new Dias_de_la_semanaPagingModel and sets only Dias_de_la_semanas;
        /// its other properties keep their defaults.
        /// </summary>
        public Dias_de_la_semanaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Dias_de_la_semanaPagingModel { Dias_de_la_semanas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
