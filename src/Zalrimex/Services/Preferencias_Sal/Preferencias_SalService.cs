/*
 * Serves Preferencias_Sal records through BaseService, keyed by int. Only ListaSelAll is written
 * here, and it wraps one inherited Pagina page in a Preferencias_SalPagingModel.
 */
namespace Zalrimex.Services.Preferencias_Sal
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Preferencias_Sal;
    using Zalrimex.Core.Data;

    public interface IPreferencias_SalService
    {
        Preferencias_Sal GetByKey(int Key, bool ConRelaciones = false);
        IList<Preferencias_Sal> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Preferencias_Sal> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These defaults apply through the interface only, because the concrete method declares no
        /// optional parameters.
        /// </summary>
        Preferencias_SalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Preferencias_Sal entity);
        int Update(Preferencias_Sal entity);
        int Update_Datos_Generales(Preferencias_Sal entity);
        bool Delete(int Key);
    }

    public class Preferencias_SalService : BaseService<Preferencias_Sal, int>, IPreferencias_SalService
    {
        public Preferencias_SalService(IRepository<Preferencias_Sal> repository) : base(repository)
        {
        }

        public Preferencias_SalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The arguments pass to Pagina unchanged, and only Preferencias_Sals is set on the
            // model.
            return new Preferencias_SalPagingModel { Preferencias_Sals = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
