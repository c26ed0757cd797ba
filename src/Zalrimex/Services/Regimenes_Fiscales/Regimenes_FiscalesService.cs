/*
 * Serves Regimenes_Fiscales records. The class declares only ListaSelAll, so every other interface
 * member comes from BaseService, which is keyed by int and built on the injected repository.
 */
namespace Zalrimex.Services.Regimenes_Fiscales
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Regimenes_Fiscales;
    using Zalrimex.Core.Data;

    public interface IRegimenes_FiscalesService
    {
        Regimenes_Fiscales GetByKey(int Key, bool ConRelaciones = false);
        IList<Regimenes_Fiscales> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Regimenes_Fiscales> SelAllComplete(bool ConRelaciones = false);
        Regimenes_FiscalesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Regimenes_Fiscales entity);
        int Update(Regimenes_Fiscales entity);
        int Update_Datos_Generales(Regimenes_Fiscales entity);
        bool Delete(int Key);
    }

    public class Regimenes_FiscalesService : BaseService<Regimenes_Fiscales, int>, IRegimenes_FiscalesService
    {
        /// <summary>
        /// The repository goes to BaseService, and this class keeps no state of its own.
        /// </summary>
        public Regimenes_FiscalesService(IRepository<Regimenes_Fiscales> repository) : base(repository)
        {
        }

        public Regimenes_FiscalesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Puts the inherited Pagina page into Regimenes_Fiscaless and leaves the other model
            // properties at their defaults.
            return new Regimenes_FiscalesPagingModel { Regimenes_Fiscaless = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
