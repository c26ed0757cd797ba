/*
 * Serves Preferencias_Entrecomidas records. The class declares only ListaSelAll, so BaseService,
 * keyed by int and built on the injected repository, satisfies every other interface member.
 */
namespace Zalrimex.Services.Preferencias_Entrecomidas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Preferencias_Entrecomidas;
    using Zalrimex.Core.Data;

    public interface IPreferencias_EntrecomidasService
    {
        Preferencias_Entrecomidas GetByKey(int Key, bool ConRelaciones = false);
        IList<Preferencias_Entrecomidas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Preferencias_Entrecomidas> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// The empty-string defaults take effect only through the interface, because the class
        /// implementation declares no defaults.
        /// </summary>
        Preferencias_EntrecomidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Preferencias_Entrecomidas entity);
        int Update(Preferencias_Entrecomidas entity);
        int Update_Datos_Generales(Preferencias_Entrecomidas entity);
        bool Delete(int Key);
    }

    public class Preferencias_EntrecomidasService : BaseService<Preferencias_Entrecomidas, int>, IPreferencias_EntrecomidasService
    {
        public Preferencias_EntrecomidasService(IRepository<Preferencias_Entrecomidas> repository) : base(repository)
        {
        }

        public Preferencias_EntrecomidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Places the inherited Pagina result in Preferencias_Entrecomidass, with the name as
            // it stands, and leaves the other model properties at their defaults.
            return new Preferencias_EntrecomidasPagingModel { Preferencias_Entrecomidass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
