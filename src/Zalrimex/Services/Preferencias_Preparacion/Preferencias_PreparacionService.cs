/*
 * Serves Preferencias_Preparacion records. Apart from ListaSelAll, every
 * IPreferencias_PreparacionService member is satisfied by BaseService, which is keyed by int and
 * built on the injected repository.
 */
namespace Zalrimex.Services.Preferencias_Preparacion
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Preferencias_Preparacion;
    using Zalrimex.Core.Data;

    public interface IPreferencias_PreparacionService
    {
        Preferencias_Preparacion GetByKey(int Key, bool ConRelaciones = false);
        IList<Preferencias_Preparacion> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Preferencias_Preparacion> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These defaults are seen only by callers that hold the interface, because the class's
        /// ListaSelAll has none.
        /// </summary>
        Preferencias_PreparacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Preferencias_Preparacion entity);
        int Update(Preferencias_Preparacion entity);
        int Update_Datos_Generales(Preferencias_Preparacion entity);
        bool Delete(int Key);
    }

    public class Preferencias_PreparacionService : BaseService<Preferencias_Preparacion, int>, IPreferencias_PreparacionService
    {
        public Preferencias_PreparacionService(IRepository<Preferencias_Preparacion> repository) : base(repository)
        {
        }

        public Preferencias_PreparacionPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Puts the inherited Pagina page into Preferencias_Preparacions and leaves the
            // remaining model properties at their defaults.
            return new Preferencias_PreparacionPagingModel { Preferencias_Preparacions = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
