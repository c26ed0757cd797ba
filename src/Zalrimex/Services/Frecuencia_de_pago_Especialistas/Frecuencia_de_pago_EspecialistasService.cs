/*
 * Serves Frecuencia_de_pago_Especialistas records keyed by int. The class forwards its repository
 * to BaseService and adds only ListaSelAll, so every other interface member is satisfied by
 * inherited members.
 */
namespace Zalrimex.Services.Frecuencia_de_pago_Especialistas
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Frecuencia_de_pago_Especialistas;
    using Zalrimex.Core.Data;

    public interface IFrecuencia_de_pago_EspecialistasService
    {
        Frecuencia_de_pago_Especialistas GetByKey(int Key, bool ConRelaciones = false);
        IList<Frecuencia_de_pago_Especialistas> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Frecuencia_de_pago_Especialistas> SelAllComplete(bool ConRelaciones = false);
        Frecuencia_de_pago_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Takes a where string with no default, so callers always pass a filter, unlike SelAll and
        /// ListaSelAll.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Frecuencia_de_pago_Especialistas entity);
        int Update(Frecuencia_de_pago_Especialistas entity);
        int Update_Datos_Generales(Frecuencia_de_pago_Especialistas entity);
        bool Delete(int Key);
    }

    public class Frecuencia_de_pago_EspecialistasService : BaseService<Frecuencia_de_pago_Especialistas, int>, IFrecuencia_de_pago_EspecialistasService
    {
        public Frecuencia_de_pago_EspecialistasService(IRepository<Frecuencia_de_pago_Especialistas> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps the rows from the inherited Pagina in the model's
        /// Frecuencia_de_pago_Especialistass list. The empty defaults for where and order apply
        /// only through the interface; this signature declares none.
        /// </summary>
        public Frecuencia_de_pago_EspecialistasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Frecuencia_de_pago_EspecialistasPagingModel { Frecuencia_de_pago_Especialistass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
