/*
 * Serves Tipos_de_Contrato records, keyed by int, through ITipos_de_ContratoService.
 * BaseService<Tipos_de_Contrato, int> meets every interface member except ListaSelAll, working
 * over the injected repository.
 */
namespace Zalrimex.Services.Tipos_de_Contrato
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipos_de_Contrato;
    using Zalrimex.Core.Data;

    public interface ITipos_de_ContratoService
    {
        Tipos_de_Contrato GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipos_de_Contrato> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipos_de_Contrato> SelAllComplete(bool ConRelaciones = false);
        Tipos_de_ContratoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipos_de_Contrato entity);
        int Update(Tipos_de_Contrato entity);
        int Update_Datos_Generales(Tipos_de_Contrato entity);
        bool Delete(int Key);
    }

    public class Tipos_de_ContratoService : BaseService<Tipos_de_Contrato, int>, ITipos_de_ContratoService
    {
        /// <summary>
        /// Holds no fields; the base keeps the repository.
        /// </summary>
        public Tipos_de_ContratoService(IRepository<Tipos_de_Contrato> repository) : base(repository)
        {
        }

        /// <summary>
        /// Without the interface's defaults, a call typed as this class must pass where and order.
        /// The returned model gets only Tipos_de_Contratos from the inherited Pagina.
        /// </summary>
        public Tipos_de_ContratoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipos_de_ContratoPagingModel { Tipos_de_Contratos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
