/*
 * Exposes Spartan_Format_Field records keyed by int. The class writes only the constructor and
 * ListaSelAll; every other interface member, Delete included, is inherited from BaseService, and
 * ListaSelAll passes its arguments to Pagina unchanged.
 */
namespace Zalrimex.Services.Spartan_Format_Field
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Format_Field;
    using Zalrimex.Core.Data;

    public interface ISpartan_Format_FieldService
    {
        Spartan_Format_Field GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Format_Field> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Format_Field> SelAllComplete(bool ConRelaciones = false);
        Spartan_Format_FieldPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Format_Field entity);
        int Update(Spartan_Format_Field entity);
        bool Delete(int Key);
    }

    public class Spartan_Format_FieldService : BaseService<Spartan_Format_Field, int>, ISpartan_Format_FieldService
    {
        public Spartan_Format_FieldService(IRepository<Spartan_Format_Field> repository) : base(repository)
        {
        }

        /// <summary>
        /// No defaults here, so code holding the concrete type must pass where and order, while
        /// calls through the interface get "" for each.
        /// </summary>
        public Spartan_Format_FieldPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Format_FieldPagingModel { Spartan_Format_Fields = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
