/*
 * Serves Estado_de_Animo records through IEstado_de_AnimoService. The class inherits the
 * interface's data members from BaseService with an int key and implements only the paged listing.
 */
namespace Zalrimex.Services.Estado_de_Animo
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Estado_de_Animo;
    using Zalrimex.Core.Data;

    public interface IEstado_de_AnimoService
    {
        Estado_de_Animo GetByKey(int Key, bool ConRelaciones = false);
        IList<Estado_de_Animo> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Estado_de_Animo> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// A call through the interface such as ListaSelAll(0, 25) sends 0, 25, "" and "" to
        /// Pagina.
        /// </summary>
        Estado_de_AnimoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Estado_de_Animo entity);
        int Update(Estado_de_Animo entity);
        int Update_Datos_Generales(Estado_de_Animo entity);
        bool Delete(int Key);
    }

    public class Estado_de_AnimoService : BaseService<Estado_de_Animo, int>, IEstado_de_AnimoService
    {
        public Estado_de_AnimoService(IRepository<Estado_de_Animo> repository) : base(repository)
        {
        }

        public Estado_de_AnimoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only Estado_de_Animos is populated on the returned model.
            return new Estado_de_AnimoPagingModel { Estado_de_Animos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
