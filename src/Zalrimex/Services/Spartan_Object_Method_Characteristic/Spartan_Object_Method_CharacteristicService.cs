/*
 * Handles Spartan_Object_Method_Characteristic records keyed by int. Inherited members of
 * BaseService<Spartan_Object_Method_Characteristic, int> supply lookup, full and filtered listing,
 * counting, insert and update. This class contributes ListaSelAll, which wraps the page returned
 * by Pagina in a paging model.
 */
namespace Zalrimex.Services.Spartan_Object_Method_Characteristic
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Object_Method_Characteristic;
    using Zalrimex.Core.Data;

    public interface ISpartan_Object_Method_CharacteristicService
    {
        /// <summary>
        /// The key type is int here, matching the second type argument of the base class.
        /// </summary>
        Spartan_Object_Method_Characteristic GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Object_Method_Characteristic> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Object_Method_Characteristic> SelAllComplete(bool ConRelaciones = false);
        Spartan_Object_Method_CharacteristicPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Object_Method_Characteristic entity);
        int Update(Spartan_Object_Method_Characteristic entity);
    }

    public class Spartan_Object_Method_CharacteristicService : BaseService<Spartan_Object_Method_Characteristic, int>, ISpartan_Object_Method_CharacteristicService
    {
        public Spartan_Object_Method_CharacteristicService(IRepository<Spartan_Object_Method_Characteristic> repository) : base(repository)
        {
        }

        /// <summary>
        /// All four arguments pass straight to Pagina. Paging bounds and filter handling are
        /// therefore whatever Pagina implements, and only the Spartan_Object_Method_Characteristics
        /// property of the model is assigned.
        /// </summary>
        public Spartan_Object_Method_CharacteristicPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Object_Method_CharacteristicPagingModel { Spartan_Object_Method_Characteristics = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
