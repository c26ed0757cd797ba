/*
 * Serves Rango_de_Horas records through BaseService, keyed by int. The class adds only
 * ListaSelAll, which packages one Pagina page in a Rango_de_HorasPagingModel.
 */
namespace Zalrimex.Services.Rango_de_Horas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Rango_de_Horas;
    using Zalrimex.Core.Data;

    public interface IRango_de_HorasService
    {
        Rango_de_Horas GetByKey(int Key, bool ConRelaciones = false);
        IList<Rango_de_Horas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Rango_de_Horas> SelAllComplete(bool ConRelaciones = false);
        Rango_de_HorasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Rango_de_Horas entity);
        int Update(Rango_de_Horas entity);
        int Update_Datos_Generales(Rango_de_Horas entity);
        bool Delete(int Key);
    }

    public class Rango_de_HorasService : BaseService<Rango_de_Horas, int>, IRango_de_HorasService
    {
        /// <summary>
        /// The repository is passed to BaseService, and the class holds no fields.
        /// </summary>
        public Rango_de_HorasService(IRepository<Rango_de_Horas> repository) : base(repository)
        {
        }

        public Rango_de_HorasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Arguments reach Pagina unchanged, and only Rango_de_Horass is filled.
            return new Rango_de_HorasPagingModel { Rango_de_Horass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
