/*
 * Service for TTUsuarios keyed by int. Its interface offers lookup, listing, paging, counting,
 * insert and update, all served by BaseService except ListaSelAll.
 */
namespace Zalrimex.Services.TTUsuarios
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.TTUsuarios;
    using Zalrimex.Core.Data;

    /// <summary>
    /// Code holding only this interface cannot remove TTUsuarios records, since no Delete member is
    /// declared.
    /// </summary>
    public interface ITTUsuariosService
    {
        TTUsuarios GetByKey(int Key, bool ConRelaciones = false);
        IList<TTUsuarios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<TTUsuarios> SelAllComplete(bool ConRelaciones = false);
        TTUsuariosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(TTUsuarios entity);
        int Update(TTUsuarios entity);
    }

    public class TTUsuariosService : BaseService<TTUsuarios, int>, ITTUsuariosService
    {
        public TTUsuariosService(IRepository<TTUsuarios> repository) : base(repository)
        {
        }

        /// <summary>
        /// Builds a TTUsuariosPagingModel around Pagina's rows, filling only its TTUsuarioss list.
        /// </summary>
        public TTUsuariosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new TTUsuariosPagingModel { TTUsuarioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
