/*
 * Exposes CRUD, listing and paging for one entity with an int key. All of it comes from
 * BaseService except ListaSelAll, which turns the inherited Pagina result into a paging model.
 */
namespace Zalrimex.Services.Operadores
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Operadores;
    using Zalrimex.Core.Data;

    public interface IOperadoresService
    {
        Operadores GetByKey(int Key, bool ConRelaciones = false);
        IList<Operadores> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Operadores> SelAllComplete(bool ConRelaciones = false);
        OperadoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// No default is given for where, so each caller must pass a filter string. ListaSelAll, by
        /// contrast, allows it to be left out through this interface.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Operadores entity);
        int Update(Operadores entity);
        int Update_Datos_Generales(Operadores entity);
        bool Delete(int Key);
    }

    public class OperadoresService : BaseService<Operadores, int>, IOperadoresService
    {
        public OperadoresService(IRepository<Operadores> repository) : base(repository)
        {
        }

        public OperadoresPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new OperadoresPagingModel { Operadoress = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
