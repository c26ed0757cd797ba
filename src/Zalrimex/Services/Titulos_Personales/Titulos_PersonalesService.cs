/*
 * Serves Titulos_Personales records, keyed by int, through ITitulos_PersonalesService. Only
 * ListaSelAll is declared here. BaseService<Titulos_Personales, int> provides every other
 * interface member over the injected repository.
 */
namespace Zalrimex.Services.Titulos_Personales
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Titulos_Personales;
    using Zalrimex.Core.Data;

    public interface ITitulos_PersonalesService
    {
        Titulos_Personales GetByKey(int Key, bool ConRelaciones = false);
        IList<Titulos_Personales> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Titulos_Personales> SelAllComplete(bool ConRelaciones = false);
        Titulos_PersonalesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Callers must pass where, which has no default.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Titulos_Personales entity);
        int Update(Titulos_Personales entity);
        int Update_Datos_Generales(Titulos_Personales entity);
        bool Delete(int Key);
    }

    public class Titulos_PersonalesService : BaseService<Titulos_Personales, int>, ITitulos_PersonalesService
    {
        public Titulos_PersonalesService(IRepository<Titulos_Personales> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface's empty defaults on where and order do not apply to calls typed as the
        /// class, so all four arguments go there. Only Titulos_Personaless is assigned, from
        /// Pagina.
        /// </summary>
        public Titulos_PersonalesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Titulos_PersonalesPagingModel { Titulos_Personaless = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
