/*
 * Serves Sexo records through ISexoService. Every member except ListaSelAll is inherited from
 * BaseService<Sexo, int>, which is built from the repository the constructor receives. ListaSelAll
 * wraps the inherited page in a SexoPagingModel.
 */
namespace Zalrimex.Services.Sexo
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Sexo;
    using Zalrimex.Core.Data;

    public interface ISexoService
    {
        Sexo GetByKey(int Key, bool ConRelaciones = false);
        IList<Sexo> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Sexo> SelAllComplete(bool ConRelaciones = false);
        SexoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Sexo entity);
        int Update(Sexo entity);
        int Update_Datos_Generales(Sexo entity);
        bool Delete(int Key);
    }

    public class SexoService : BaseService<Sexo, int>, ISexoService
    {
        public SexoService(IRepository<Sexo> repository) : base(repository)
        {
        }

        /// <summary>
        /// The arguments pass to Pagina as given, and the returned list goes into Sexos. Only
        /// interface calls get the empty-string defaults for where and order.
        /// </summary>
        public SexoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new SexoPagingModel { Sexos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
