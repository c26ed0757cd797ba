/*
 * Serves Tipo_de_comida_platillos records, keyed by int, through ITipo_de_comida_platillosService.
 * BaseService<Tipo_de_comida_platillos, int> provides all interface members except ListaSelAll,
 * using the injected repository.
 */
namespace Zalrimex.Services.Tipo_de_comida_platillos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_comida_platillos;
    using Zalrimex.Core.Data;

    public interface ITipo_de_comida_platillosService
    {
        Tipo_de_comida_platillos GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_comida_platillos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_comida_platillos> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_comida_platillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// No default for where, in contrast to ListaSelAll.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_comida_platillos entity);
        int Update(Tipo_de_comida_platillos entity);
        int Update_Datos_Generales(Tipo_de_comida_platillos entity);
        bool Delete(int Key);
    }

    public class Tipo_de_comida_platillosService : BaseService<Tipo_de_comida_platillos, int>, ITipo_de_comida_platillosService
    {
        public Tipo_de_comida_platillosService(IRepository<Tipo_de_comida_platillos> repository) : base(repository)
        {
        }

        /// <summary>
        /// The interface's empty defaults for where and order are ignored when the call is typed as
        /// this class, so all four arguments are needed there. Only Tipo_de_comida_platilloss is
        /// assigned, from Pagina.
        /// </summary>
        public Tipo_de_comida_platillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_comida_platillosPagingModel { Tipo_de_comida_platilloss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
