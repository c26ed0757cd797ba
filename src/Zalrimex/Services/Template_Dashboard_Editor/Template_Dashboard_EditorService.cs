/*
 * Template_Dashboard_Editor service keyed by int. BaseService provides GetByKey, SelAll,
 * SelAllComplete, the count, insert, both updates and delete, while the class adds the ListaSelAll
 * paging wrapper.
 */
namespace Zalrimex.Services.Template_Dashboard_Editor
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Template_Dashboard_Editor;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Through this interface, where and order default to empty strings on ListaSelAll and SelAll,
    /// while ListaSelAllCount requires where.
    /// </summary>
    public interface ITemplate_Dashboard_EditorService
    {
        Template_Dashboard_Editor GetByKey(int Key, bool ConRelaciones = false);
        IList<Template_Dashboard_Editor> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Template_Dashboard_Editor> SelAllComplete(bool ConRelaciones = false);
        Template_Dashboard_EditorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Template_Dashboard_Editor entity);
        int Update(Template_Dashboard_Editor entity);
        int Update_Datos_Generales(Template_Dashboard_Editor entity);
        bool Delete(int Key);
    }

    public class Template_Dashboard_EditorService : BaseService<Template_Dashboard_Editor, int>, ITemplate_Dashboard_EditorService
    {
        public Template_Dashboard_EditorService(IRepository<Template_Dashboard_Editor> repository) : base(repository)
        {
        }

        /// <summary>
        /// Wraps Pagina's page of rows in a new Template_Dashboard_EditorPagingModel.
        /// </summary>
        public Template_Dashboard_EditorPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Template_Dashboard_EditorPagingModel { Template_Dashboard_Editors = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
