/*
 * Gives access to Enfermedades records through IEnfermedadesService. BaseService with an int key
 * supplies the read, count and write members, and the class adds the paged listing on top of
 * Pagina.
 */
namespace Zalrimex.Services.Enfermedades
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Enfermedades;
    using Zalrimex.Core.Data;

    public interface IEnfermedadesService
    {
        Enfermedades GetByKey(int Key, bool ConRelaciones = false);
        IList<Enfermedades> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Enfermedades> SelAllComplete(bool ConRelaciones = false);
        EnfermedadesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Enfermedades entity);
        int Update(Enfermedades entity);
        int Update_Datos_Generales(Enfermedades entity);
        /// <summary>
        /// Takes only the int key, unlike Insert and the updates, which take the whole entity.
        /// </summary>
        bool Delete(int Key);
    }

    public class EnfermedadesService : BaseService<Enfermedades, int>, IEnfermedadesService
    {
        public EnfermedadesService(IRepository<Enfermedades> repository) : base(repository)
        {
        }

        public EnfermedadesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only Enfermedadess is set on the returned model.
            return new EnfermedadesPagingModel { Enfermedadess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
