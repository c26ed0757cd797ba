/*
 * Exposes Spartan_Object_Characteristic records keyed by short. The class adds only ListaSelAll,
 * which wraps Pagina's rows in a paging model. The remaining interface members (GetByKey, SelAll,
 * SelAllComplete, ListaSelAllCount, Insert, Update) are met by inherited public members of
 * BaseService<Spartan_Object_Characteristic, short>.
 */
namespace Zalrimex.Services.Spartan_Object_Characteristic
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Object_Characteristic;
    using Zalrimex.Core.Data;

    public interface ISpartan_Object_CharacteristicService
    {
        /// <summary>
        /// A short key ties lookups to the base type's key argument. Passing an int requires an
        /// explicit cast, and values beyond the short range cannot be represented.
        /// </summary>
        Spartan_Object_Characteristic GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Object_Characteristic> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Object_Characteristic> SelAllComplete(bool ConRelaciones = false);
        Spartan_Object_CharacteristicPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Object_Characteristic entity);
        int Update(Spartan_Object_Characteristic entity);
    }

    public class Spartan_Object_CharacteristicService : BaseService<Spartan_Object_Characteristic, short>, ISpartan_Object_CharacteristicService
    {
        public Spartan_Object_CharacteristicService(IRepository<Spartan_Object_Characteristic> repository) : base(repository)
        {
        }

        public Spartan_Object_CharacteristicPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Object_CharacteristicPagingModel { Spartan_Object_Characteristics = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
