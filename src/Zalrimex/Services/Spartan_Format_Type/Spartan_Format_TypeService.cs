/*
 * Exposes Spartan_Format_Type records keyed by short. Besides the constructor, only ListaSelAll is
 * written here; GetByKey, the selection methods, the count, Insert, Update and Delete are
 * inherited from BaseService.
 */
namespace Zalrimex.Services.Spartan_Format_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Format_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Format_TypeService
    {
        Spartan_Format_Type GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Format_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Format_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_Format_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Format_Type entity);
        int Update(Spartan_Format_Type entity);
        /// <summary>
        /// The key is short here, the same type as BaseService's second type argument, unlike the
        /// int keys of the field and related services.
        /// </summary>
        bool Delete(short Key);
    }

    public class Spartan_Format_TypeService : BaseService<Spartan_Format_Type, short>, ISpartan_Format_TypeService
    {
        public Spartan_Format_TypeService(IRepository<Spartan_Format_Type> repository) : base(repository)
        {
        }

        public Spartan_Format_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Format_TypePagingModel { Spartan_Format_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
