/*
 * Serves Tipos_de_Actividades records, keyed by int, through ITipos_de_ActividadesService. The
 * class adds ListaSelAll alone. BaseService<Tipos_de_Actividades, int> supplies every other
 * interface member over the injected repository.
 */
namespace Zalrimex.Services.Tipos_de_Actividades
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipos_de_Actividades;
    using Zalrimex.Core.Data;

    public interface ITipos_de_ActividadesService
    {
        Tipos_de_Actividades GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipos_de_Actividades> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipos_de_Actividades> SelAllComplete(bool ConRelaciones = false);
        Tipos_de_ActividadesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Callers must always give where, as it has no default.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipos_de_Actividades entity);
        int Update(Tipos_de_Actividades entity);
        int Update_Datos_Generales(Tipos_de_Actividades entity);
        bool Delete(int Key);
    }

    public class Tipos_de_ActividadesService : BaseService<Tipos_de_Actividades, int>, ITipos_de_ActividadesService
    {
        public Tipos_de_ActividadesService(IRepository<Tipos_de_Actividades> repository) : base(repository)
        {
        }

        /// <summary>
        /// The empty defaults on where and order come only from the interface, so they do not apply
        /// when calling through the class type. The Pagina result fills only Tipos_de_Actividadess.
        /// </summary>
        public Tipos_de_ActividadesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipos_de_ActividadesPagingModel { Tipos_de_Actividadess = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
