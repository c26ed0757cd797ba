/*
 * Serves Tipo_de_Vigencia records, keyed by int, through ITipo_de_VigenciaService. Only
 * ListaSelAll is declared by the class. Every other member comes from
 * BaseService<Tipo_de_Vigencia, int> over the injected repository.
 */
namespace Zalrimex.Services.Tipo_de_Vigencia
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_Vigencia;
    using Zalrimex.Core.Data;

    public interface ITipo_de_VigenciaService
    {
        Tipo_de_Vigencia GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_Vigencia> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_Vigencia> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_VigenciaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_Vigencia entity);
        int Update(Tipo_de_Vigencia entity);
        int Update_Datos_Generales(Tipo_de_Vigencia entity);
        bool Delete(int Key);
    }

    public class Tipo_de_VigenciaService : BaseService<Tipo_de_Vigencia, int>, ITipo_de_VigenciaService
    {
        /// <summary>
        /// Declares no fields; data access goes through the base's repository.
        /// </summary>
        public Tipo_de_VigenciaService(IRepository<Tipo_de_Vigencia> repository) : base(repository)
        {
        }

        /// <summary>
        /// A call typed as the class must pass where and order, since only the interface defaults
        /// them to empty. The model's Tipo_de_Vigencias takes the Pagina result.
        /// </summary>
        public Tipo_de_VigenciaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_VigenciaPagingModel { Tipo_de_Vigencias = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
