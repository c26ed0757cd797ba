/*
 * Serves Tipos_de_Descuento records, keyed by int, through ITipos_de_DescuentoService. Only
 * ListaSelAll is written here. All other interface members come from
 * BaseService<Tipos_de_Descuento, int>, built on the repository.
 */
namespace Zalrimex.Services.Tipos_de_Descuento
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipos_de_Descuento;
    using Zalrimex.Core.Data;

    public interface ITipos_de_DescuentoService
    {
        Tipos_de_Descuento GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipos_de_Descuento> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipos_de_Descuento> SelAllComplete(bool ConRelaciones = false);
        Tipos_de_DescuentoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// where carries no default and must always be supplied.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipos_de_Descuento entity);
        int Update(Tipos_de_Descuento entity);
        int Update_Datos_Generales(Tipos_de_Descuento entity);
        bool Delete(int Key);
    }

    public class Tipos_de_DescuentoService : BaseService<Tipos_de_Descuento, int>, ITipos_de_DescuentoService
    {
        public Tipos_de_DescuentoService(IRepository<Tipos_de_Descuento> repository) : base(repository)
        {
        }

        /// <summary>
        /// The empty defaults for where and order work only through the interface, so calls typed
        /// as this class pass all four arguments. Only Tipos_de_Descuentos is set, from Pagina.
        /// </summary>
        public Tipos_de_DescuentoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipos_de_DescuentoPagingModel { Tipos_de_Descuentos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
