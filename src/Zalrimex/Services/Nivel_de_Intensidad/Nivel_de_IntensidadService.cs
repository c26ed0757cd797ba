/*
 * Provides CRUD, listing, counting and paging for one int-keyed entity. It inherits every
 * interface member from BaseService except ListaSelAll. The constructor only forwards the
 * repository, and ListaSelAll only wraps the inherited Pagina result in a paging model.
 */
namespace Zalrimex.Services.Nivel_de_Intensidad
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Nivel_de_Intensidad;
    using Zalrimex.Core.Data;

    public interface INivel_de_IntensidadService
    {
        Nivel_de_Intensidad GetByKey(int Key, bool ConRelaciones = false);
        IList<Nivel_de_Intensidad> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Nivel_de_Intensidad> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// When called through this interface, where and order may be omitted and become empty
        /// strings. The class method has no defaults, so direct calls on the class need all four
        /// arguments.
        /// </summary>
        Nivel_de_IntensidadPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Nivel_de_Intensidad entity);
        int Update(Nivel_de_Intensidad entity);
        int Update_Datos_Generales(Nivel_de_Intensidad entity);
        bool Delete(int Key);
    }

    public class Nivel_de_IntensidadService : BaseService<Nivel_de_Intensidad, int>, INivel_de_IntensidadService
    {
        public Nivel_de_IntensidadService(IRepository<Nivel_de_Intensidad> repository) : base(repository)
        {
        }

        public Nivel_de_IntensidadPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Nivel_de_IntensidadPagingModel { Nivel_de_Intensidads = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
