/*
 * Serves the Aseguradoras catalog. IAseguradorasService is implemented mostly by inherited
 * BaseService<Aseguradoras, int> members, which hand each call straight to
 * IRepository<Aseguradoras>. ListaSelAll wraps one page in an AseguradorasPagingModel.
 */
namespace Zalrimex.Services.Aseguradoras
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Aseguradoras;
    using Zalrimex.Core.Data;

    public interface IAseguradorasService
    {
        /// <summary>
        /// Optional defaults such as ConRelaciones = false take effect only when the call goes
        /// through this interface, since the inherited implementations declare no defaults.
        /// </summary>
        Aseguradoras GetByKey(int Key, bool ConRelaciones = false);
        IList<Aseguradoras> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Aseguradoras> SelAllComplete(bool ConRelaciones = false);
        AseguradorasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Aseguradoras entity);
        int Update(Aseguradoras entity);
        int Update_Datos_Generales(Aseguradoras entity);
        bool Delete(int Key);
    }

    public class AseguradorasService : BaseService<Aseguradoras, int>, IAseguradorasService
    {
        public AseguradorasService(IRepository<Aseguradoras> repository) : base(repository)
        {
        }

        public AseguradorasPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new AseguradorasPagingModel { Aseguradorass = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
