/*
 * Provides Frecuencia_Sustancias records keyed by int. The class passes its repository to
 * BaseService and defines only ListaSelAll; GetByKey, the SelAll variants, the counts and the
 * write operations come from the base.
 */
namespace Zalrimex.Services.Frecuencia_Sustancias
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Frecuencia_Sustancias;
    using Zalrimex.Core.Data;

    public interface IFrecuencia_SustanciasService
    {
        Frecuencia_Sustancias GetByKey(int Key, bool ConRelaciones = false);
        IList<Frecuencia_Sustancias> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Frecuencia_Sustancias> SelAllComplete(bool ConRelaciones = false);
        Frecuencia_SustanciasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Frecuencia_Sustancias entity);
        int Update(Frecuencia_Sustancias entity);
        int Update_Datos_Generales(Frecuencia_Sustancias entity);
        bool Delete(int Key);
    }

    public class Frecuencia_SustanciasService : BaseService<Frecuencia_Sustancias, int>, IFrecuencia_SustanciasService
    {
        public Frecuencia_SustanciasService(IRepository<Frecuencia_Sustancias> repository) : base(repository)
        {
        }

        /// <summary>
        /// Puts the rows from Pagina into the model's Frecuencia_Sustanciass list. Omitting where
        /// and order works only through the interface.
        /// </summary>
        public Frecuencia_SustanciasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Frecuencia_SustanciasPagingModel { Frecuencia_Sustanciass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
