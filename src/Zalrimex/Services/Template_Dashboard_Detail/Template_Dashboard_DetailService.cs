/*
 * Template_Dashboard_Detail rows are accessed by int key through
 * ITemplate_Dashboard_DetailService. The class inherits the CRUD, listing and count members from
 * BaseService and contributes only ListaSelAll, which wraps Pagina's output.
 */
namespace Zalrimex.Services.Template_Dashboard_Detail
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Template_Dashboard_Detail;
    using Zalrimex.Core.Data;

    public interface ITemplate_Dashboard_DetailService
    {
        Template_Dashboard_Detail GetByKey(int Key, bool ConRelaciones = false);
        IList<Template_Dashboard_Detail> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Template_Dashboard_Detail> SelAllComplete(bool ConRelaciones = false);
        Template_Dashboard_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Template_Dashboard_Detail entity);
        int Update(Template_Dashboard_Detail entity);
        int Update_Datos_Generales(Template_Dashboard_Detail entity);
        bool Delete(int Key);
    }

    public class Template_Dashboard_DetailService : BaseService<Template_Dashboard_Detail, int>, ITemplate_Dashboard_DetailService
    {
        /// <summary>
        /// Hands the repository to BaseService, which performs every inherited data operation. The
        /// class keeps no field of its own and does no further setup.
        /// </summary>
        public Template_Dashboard_DetailService(IRepository<Template_Dashboard_Detail> repository) : base(repository)
        {
        }

        /// <summary>
        /// A new model is returned on every call, with only Template_Dashboard_Details set.
        /// </summary>
        public Template_Dashboard_DetailPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Template_Dashboard_DetailPagingModel { Template_Dashboard_Details = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
