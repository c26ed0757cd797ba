/*
 * Provides Spartan_Function_Characteristic records keyed by short, with no Delete on the
 * interface. The class holds no state of its own: the repository goes to the BaseService
 * constructor, and every interface member except ListaSelAll is inherited from there.
 */
namespace Zalrimex.Services.Spartan_Function_Characteristic
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Function_Characteristic;
    using Zalrimex.Core.Data;

    public interface ISpartan_Function_CharacteristicService
    {
        Spartan_Function_Characteristic GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_Function_Characteristic> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Function_Characteristic> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// The defaults "" for where and order apply only when the call goes through this
        /// interface; the class's own ListaSelAll declares none.
        /// </summary>
        Spartan_Function_CharacteristicPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Function_Characteristic entity);
        int Update(Spartan_Function_Characteristic entity);
    }

    public class Spartan_Function_CharacteristicService : BaseService<Spartan_Function_Characteristic, short>, ISpartan_Function_CharacteristicService
    {
        public Spartan_Function_CharacteristicService(IRepository<Spartan_Function_Characteristic> repository) : base(repository)
        {
        }

        public Spartan_Function_CharacteristicPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only Spartan_Function_Characteristics is set on the new model.
            return new Spartan_Function_CharacteristicPagingModel { Spartan_Function_Characteristics = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
