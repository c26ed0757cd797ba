/*
 * Serves Tipo_de_Dieta records, keyed by int, through ITipo_de_DietaService. Apart from
 * ListaSelAll, every interface member comes from BaseService<Tipo_de_Dieta, int>, which is built
 * on the injected repository.
 */
namespace Zalrimex.Services.Tipo_de_Dieta
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_Dieta;
    using Zalrimex.Core.Data;

    public interface ITipo_de_DietaService
    {
        Tipo_de_Dieta GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_Dieta> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_Dieta> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_DietaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Unlike ListaSelAll, where has no default here, so every caller must pass a filter
        /// string, even an empty one.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_Dieta entity);
        int Update(Tipo_de_Dieta entity);
        int Update_Datos_Generales(Tipo_de_Dieta entity);
        bool Delete(int Key);
    }

    public class Tipo_de_DietaService : BaseService<Tipo_de_Dieta, int>, ITipo_de_DietaService
    {
        public Tipo_de_DietaService(IRepository<Tipo_de_Dieta> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface gives where and order empty defaults but this signature gives none, so a
        /// call typed as the class must pass all four arguments.
        /// </summary>
        public Tipo_de_DietaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_DietaPagingModel { Tipo_de_Dietas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
