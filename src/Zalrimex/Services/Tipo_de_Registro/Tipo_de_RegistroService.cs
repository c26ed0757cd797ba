/*
 * Serves Tipo_de_Registro records, keyed by int, through ITipo_de_RegistroService. Every interface
 * member except ListaSelAll is inherited from BaseService<Tipo_de_Registro, int>, which receives
 * the repository.
 */
namespace Zalrimex.Services.Tipo_de_Registro
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_de_Registro;
    using Zalrimex.Core.Data;

    public interface ITipo_de_RegistroService
    {
        Tipo_de_Registro GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_de_Registro> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_de_Registro> SelAllComplete(bool ConRelaciones = false);
        Tipo_de_RegistroPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Tipo_de_Registro entity);
        int Update(Tipo_de_Registro entity);
        int Update_Datos_Generales(Tipo_de_Registro entity);
        bool Delete(int Key);
    }

    public class Tipo_de_RegistroService : BaseService<Tipo_de_Registro, int>, ITipo_de_RegistroService
    {
        /// <summary>
        /// No fields are declared here, so the base owns the repository.
        /// </summary>
        public Tipo_de_RegistroService(IRepository<Tipo_de_Registro> repository) : base(repository)
        {
        }

        /// <summary>
        /// Defaults for where and order come only from the interface. A call typed as this class
        /// must pass them. Only Tipo_de_Registros is set on the returned model.
        /// </summary>
        public Tipo_de_RegistroPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_de_RegistroPagingModel { Tipo_de_Registros = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
