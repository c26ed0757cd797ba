/*
 * Serves Preferencias_Grasas records through IPreferencias_GrasasService. BaseService over an int
 * key provides all members except ListaSelAll, which packages one Pagina page in a paging model.
 */
namespace Zalrimex.Services.Preferencias_Grasas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Preferencias_Grasas;
    using Zalrimex.Core.Data;

    public interface IPreferencias_GrasasService
    {
        Preferencias_Grasas GetByKey(int Key, bool ConRelaciones = false);
        IList<Preferencias_Grasas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Preferencias_Grasas> SelAllComplete(bool ConRelaciones = false);
        Preferencias_GrasasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Preferencias_Grasas entity);
        int Update(Preferencias_Grasas entity);
        int Update_Datos_Generales(Preferencias_Grasas entity);
        bool Delete(int Key);
    }

    public class Preferencias_GrasasService : BaseService<Preferencias_Grasas, int>, IPreferencias_GrasasService
    {
        /// <summary>
        /// The repository is handed to BaseService, and this class keeps no state of its own.
        /// </summary>
        public Preferencias_GrasasService(IRepository<Preferencias_Grasas> repository) : base(repository)
        {
        }

        public Preferencias_GrasasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The four arguments reach Pagina unchanged, and only Preferencias_Grasass is set on
            // the model.
            return new Preferencias_GrasasPagingModel { Preferencias_Grasass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
