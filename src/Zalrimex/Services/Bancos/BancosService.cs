/*
 * Provides the Bancos catalog service. BancosService gets every interface member except
 * ListaSelAll from BaseService<Bancos, int>, which forwards each call to the injected
 * IRepository<Bancos>.
 */
namespace Zalrimex.Services.Bancos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Bancos;
    using Zalrimex.Core.Data;

    public interface IBancosService
    {
        Bancos GetByKey(int Key, bool ConRelaciones = false);
        IList<Bancos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Bancos> SelAllComplete(bool ConRelaciones = false);
        BancosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Bancos entity);
        int Update(Bancos entity);
        int Update_Datos_Generales(Bancos entity);
        bool Delete(int Key);
    }

    public class BancosService : BaseService<Bancos, int>, IBancosService
    {
        public BancosService(IRepository<Bancos> repository) : base(repository)
        {
        }

        public BancosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Only the list property of BancosPagingModel is filled, from Pagina. The total for
            // the same where filter comes from ListaSelAllCount.
            return new BancosPagingModel { Bancoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
