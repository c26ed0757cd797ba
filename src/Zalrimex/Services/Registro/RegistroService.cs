/*
 * Serves Registro records through BaseService, keyed by int. Only ListaSelAll is declared here,
 * and it wraps one inherited Pagina page in a RegistroPagingModel.
 */
namespace Zalrimex.Services.Registro
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Registro;
    using Zalrimex.Core.Data;

    public interface IRegistroService
    {
        Registro GetByKey(int Key, bool ConRelaciones = false);
        IList<Registro> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Registro> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These defaults apply through the interface only, because the class method declares none.
        /// </summary>
        RegistroPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Registro entity);
        int Update(Registro entity);
        int Update_Datos_Generales(Registro entity);
        bool Delete(int Key);
    }

    public class RegistroService : BaseService<Registro, int>, IRegistroService
    {
        public RegistroService(IRepository<Registro> repository) : base(repository)
        {
        }

        public RegistroPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Arguments pass to Pagina unchanged, and only Registros is filled.
            return new RegistroPagingModel { Registros = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
