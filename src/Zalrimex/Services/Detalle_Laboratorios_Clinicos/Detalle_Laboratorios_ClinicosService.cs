/*
 * Handles Detalle_Laboratorios_Clinicos records. Lookup, listing, counting and changes come from
 * BaseService bound to the injected repository. ListaSelAll is written here and wraps the
 * inherited Pagina result in a new paging model.
 */
namespace Zalrimex.Services.Detalle_Laboratorios_Clinicos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Laboratorios_Clinicos;
    using Zalrimex.Core.Data;

    /// <summary>
    /// GetByKey and SelAll default their boolean flag to false when called through this interface.
    /// </summary>
    public interface IDetalle_Laboratorios_ClinicosService
    {
        Detalle_Laboratorios_Clinicos GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Laboratorios_Clinicos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Laboratorios_Clinicos> SelAllComplete(bool ConRelaciones = false);
        Detalle_Laboratorios_ClinicosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Laboratorios_Clinicos entity);
        int Update(Detalle_Laboratorios_Clinicos entity);
        int Update_Datos_Generales(Detalle_Laboratorios_Clinicos entity);
        bool Delete(int Key);
    }

    public class Detalle_Laboratorios_ClinicosService : BaseService<Detalle_Laboratorios_Clinicos, int>, IDetalle_Laboratorios_ClinicosService
    {
        /// <summary>
        /// The repository is forwarded to the base and not kept here.
        /// </summary>
        public Detalle_Laboratorios_ClinicosService(IRepository<Detalle_Laboratorios_Clinicos> repository) : base(repository)
        {
        }

        /// <summary>
        /// A new model is returned on every call, holding the list that Pagina produced for these
        /// arguments.
        /// </summary>
        public Detalle_Laboratorios_ClinicosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Laboratorios_ClinicosPagingModel { Detalle_Laboratorios_Clinicoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
