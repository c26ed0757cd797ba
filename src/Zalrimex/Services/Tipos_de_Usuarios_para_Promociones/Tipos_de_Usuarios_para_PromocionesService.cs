/*
 * Serves Tipos_de_Usuarios_para_Promociones records, keyed by int, through
 * ITipos_de_Usuarios_para_PromocionesService. Every interface member except ListaSelAll comes from
 * BaseService<Tipos_de_Usuarios_para_Promociones, int>, which is built on the injected repository.
 */
namespace Zalrimex.Services.Tipos_de_Usuarios_para_Promociones
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones;
    using Zalrimex.Core.Data;

    public interface ITipos_de_Usuarios_para_PromocionesService
    {
        Tipos_de_Usuarios_para_Promociones GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipos_de_Usuarios_para_Promociones> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipos_de_Usuarios_para_Promociones> SelAllComplete(bool ConRelaciones = false);
        Tipos_de_Usuarios_para_PromocionesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// where has no default, so a filter string is always required.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipos_de_Usuarios_para_Promociones entity);
        int Update(Tipos_de_Usuarios_para_Promociones entity);
        int Update_Datos_Generales(Tipos_de_Usuarios_para_Promociones entity);
        bool Delete(int Key);
    }

    public class Tipos_de_Usuarios_para_PromocionesService : BaseService<Tipos_de_Usuarios_para_Promociones, int>, ITipos_de_Usuarios_para_PromocionesService
    {
        public Tipos_de_Usuarios_para_PromocionesService(IRepository<Tipos_de_Usuarios_para_Promociones> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface gives where and order empty defaults, but calls typed as this class get
        /// none and must pass all four arguments. The inherited Pagina result fills only
        /// Tipos_de_Usuarios_para_Promocioness.
        /// </summary>
        public Tipos_de_Usuarios_para_PromocionesPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipos_de_Usuarios_para_PromocionesPagingModel { Tipos_de_Usuarios_para_Promocioness = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
