/*
 * Serves Rango_Consumo_Bebidas records. BaseService, keyed by int and built on the injected
 * repository, satisfies every interface member except ListaSelAll, which is declared here.
 */
namespace Zalrimex.Services.Rango_Consumo_Bebidas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Rango_Consumo_Bebidas;
    using Zalrimex.Core.Data;

    public interface IRango_Consumo_BebidasService
    {
        Rango_Consumo_Bebidas GetByKey(int Key, bool ConRelaciones = false);
        IList<Rango_Consumo_Bebidas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Rango_Consumo_Bebidas> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// The interface defaults are the only ones, because the class's ListaSelAll requires all
        /// four arguments when called on the concrete type.
        /// </summary>
        Rango_Consumo_BebidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Rango_Consumo_Bebidas entity);
        int Update(Rango_Consumo_Bebidas entity);
        int Update_Datos_Generales(Rango_Consumo_Bebidas entity);
        bool Delete(int Key);
    }

    public class Rango_Consumo_BebidasService : BaseService<Rango_Consumo_Bebidas, int>, IRango_Consumo_BebidasService
    {
        public Rango_Consumo_BebidasService(IRepository<Rango_Consumo_Bebidas> repository) : base(repository)
        {
        }

        public Rango_Consumo_BebidasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Wraps one inherited Pagina page in Rango_Consumo_Bebidass, with the name as it
            // stands, and leaves other model properties at their defaults.
            return new Rango_Consumo_BebidasPagingModel { Rango_Consumo_Bebidass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
