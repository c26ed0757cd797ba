/*
 * Serves Tipos_de_Especialistas records, keyed by int, through ITipos_de_EspecialistasService.
 * BaseService<Tipos_de_Especialistas, int> supplies all interface members except ListaSelAll,
 * using the repository from the constructor.
 */
namespace Zalrimex.Services.Tipos_de_Especialistas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipos_de_Especialistas;
    using Zalrimex.Core.Data;

    public interface ITipos_de_EspecialistasService
    {
        Tipos_de_Especialistas GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipos_de_Especialistas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipos_de_Especialistas> SelAllComplete(bool ConRelaciones = false);
        Tipos_de_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Unlike ListaSelAll, where here has no default value.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipos_de_Especialistas entity);
        int Update(Tipos_de_Especialistas entity);
        int Update_Datos_Generales(Tipos_de_Especialistas entity);
        bool Delete(int Key);
    }

    public class Tipos_de_EspecialistasService : BaseService<Tipos_de_Especialistas, int>, ITipos_de_EspecialistasService
    {
        public Tipos_de_EspecialistasService(IRepository<Tipos_de_Especialistas> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface's empty defaults for where and order are lost when the call is typed as
        /// this class, so all four arguments must be given there. Only Tipos_de_Especialistass is
        /// filled, from the inherited Pagina.
        /// </summary>
        public Tipos_de_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipos_de_EspecialistasPagingModel { Tipos_de_Especialistass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
