/*
 * Serves Rangos_de_Pediatria_para_Platillos records. BaseService, keyed by int and built on the
 * injected repository, supplies every member of the interface except ListaSelAll, which wraps the
 * inherited Pagina result in a paging model.
 */
namespace Zalrimex.Services.Rangos_de_Pediatria_para_Platillos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Rangos_de_Pediatria_para_Platillos;
    using Zalrimex.Core.Data;

    public interface IRangos_de_Pediatria_para_PlatillosService
    {
        Rangos_de_Pediatria_para_Platillos GetByKey(int Key, bool ConRelaciones = false);
        IList<Rangos_de_Pediatria_para_Platillos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Rangos_de_Pediatria_para_Platillos> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// These empty-string defaults only reach callers that use the interface, because the class
        /// method declares no optional parameters.
        /// </summary>
        Rangos_de_Pediatria_para_PlatillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Rangos_de_Pediatria_para_Platillos entity);
        int Update(Rangos_de_Pediatria_para_Platillos entity);
        int Update_Datos_Generales(Rangos_de_Pediatria_para_Platillos entity);
        bool Delete(int Key);
    }

    public class Rangos_de_Pediatria_para_PlatillosService : BaseService<Rangos_de_Pediatria_para_Platillos, int>, IRangos_de_Pediatria_para_PlatillosService
    {
        public Rangos_de_Pediatria_para_PlatillosService(IRepository<Rangos_de_Pediatria_para_Platillos> repository) : base(repository)
        {
        }

        public Rangos_de_Pediatria_para_PlatillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // The four arguments go to Pagina unchanged. Only Rangos_de_Pediatria_para_Platilloss
            // is set, and the other model properties keep their defaults.
            return new Rangos_de_Pediatria_para_PlatillosPagingModel { Rangos_de_Pediatria_para_Platilloss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
