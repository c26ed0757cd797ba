/*
 * Exposes CRUD, listing and paging for one entity keyed by int. BaseService supplies every member
 * except ListaSelAll, which wraps the page the inherited Pagina returns.
 */
namespace Zalrimex.Services.Parentesco
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Parentesco;
    using Zalrimex.Core.Data;

    public interface IParentescoService
    {
        Parentesco GetByKey(int Key, bool ConRelaciones = false);
        /// <summary>
        /// Every parameter is optional through this interface, so SelAll() means ConRelaciones
        /// false and empty strings for where and order.
        /// </summary>
        IList<Parentesco> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Parentesco> SelAllComplete(bool ConRelaciones = false);
        ParentescoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Parentesco entity);
        int Update(Parentesco entity);
        int Update_Datos_Generales(Parentesco entity);
        bool Delete(int Key);
    }

    public class ParentescoService : BaseService<Parentesco, int>, IParentescoService
    {
        public ParentescoService(IRepository<Parentesco> repository) : base(repository)
        {
        }

        public ParentescoPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new ParentescoPagingModel { Parentescos = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
