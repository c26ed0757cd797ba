/*
 * Serves Tipo_de_Tarjeta records, keyed by int, through ITipo_de_TarjetaService.
 * BaseService<Tipo_de_Tarjeta, int> meets every interface member except ListaSelAll, working over
 * the repository from the constructor.
 */
namespace Zalrimex.Services.Tipo_de_Tarjeta
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_Tarjeta;
    using Zalrimex.Core.Data;

    public interface ITipo_de_TarjetaService
    {
        Tipo_de_Tarjeta GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_Tarjeta> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_Tarjeta> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_TarjetaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// where has no default and must be supplied by the caller.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_Tarjeta entity);
        int Update(Tipo_de_Tarjeta entity);
        int Update_Datos_Generales(Tipo_de_Tarjeta entity);
        bool Delete(int Key);
    }

    public class Tipo_de_TarjetaService : BaseService<Tipo_de_Tarjeta, int>, ITipo_de_TarjetaService
    {
        public Tipo_de_TarjetaService(IRepository<Tipo_de_Tarjeta> repository) : base(repository)
        {
        }

        /// <summary>
        /// Defaults for where and order apply only through the interface. The returned model gets
        /// only Tipo_de_Tarjetas, from the inherited Pagina.
        /// </summary>
        public Tipo_de_TarjetaPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_TarjetaPagingModel { Tipo_de_Tarjetas = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
