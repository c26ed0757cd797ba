/*
 * Provides Estatus_Llamadas records keyed by int. The class passes its repository to BaseService
 * and adds only ListaSelAll, leaving every other interface member to what it inherits.
 */
namespace Zalrimex.Services.Estatus_Llamadas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estatus_Llamadas;
    using Zalrimex.Core.Data;

    public interface IEstatus_LlamadasService
    {
        Estatus_Llamadas GetByKey(int Key, bool ConRelaciones = false);
        IList<Estatus_Llamadas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estatus_Llamadas> SelAllComplete(bool ConRelaciones = false);
        Estatus_LlamadasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estatus_Llamadas entity);
        int Update(Estatus_Llamadas entity);
        int Update_Datos_Generales(Estatus_Llamadas entity);
        bool Delete(int Key);
    }

    public class Estatus_LlamadasService : BaseService<Estatus_Llamadas, int>, IEstatus_LlamadasService
    {
        public Estatus_LlamadasService(IRepository<Estatus_Llamadas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Sets the model's Estatus_Llamadass list to the rows from Pagina. The empty-string
        /// defaults for where and order exist on the interface only, so class-typed callers must
        /// supply both.
        /// </summary>
        public Estatus_LlamadasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Estatus_LlamadasPagingModel { Estatus_Llamadass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
