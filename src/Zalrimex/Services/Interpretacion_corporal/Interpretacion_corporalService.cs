/*
 * Interpretacion_corporal access is exposed through IInterpretacion_corporalService. Every member
 * but ListaSelAll is implemented by inherited BaseService<Interpretacion_corporal, int> code built
 * on the constructor's repository.
 */
namespace Zalrimex.Services.Interpretacion_corporal
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Interpretacion_corporal;
    using Zalrimex.Core.Data;

    public interface IInterpretacion_corporalService
    {
        Interpretacion_corporal GetByKey(int Key, bool ConRelaciones = false);
        IList<Interpretacion_corporal> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Interpretacion_corporal> SelAllComplete(bool ConRelaciones = false);
        Interpretacion_corporalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Interpretacion_corporal entity);
        int Update(Interpretacion_corporal entity);
        int Update_Datos_Generales(Interpretacion_corporal entity);
        bool Delete(int Key);
    }

    public class Interpretacion_corporalService : BaseService<Interpretacion_corporal, int>, IInterpretacion_corporalService
    {
        public Interpretacion_corporalService(IRepository<Interpretacion_corporal> repository) : base(repository)
        {
        }

        /// <summary>
        /// Values pass to Pagina as given, with no checks here. Optional parameter defaults come
        /// from the static type, so on this class all four arguments must be supplied.
        /// </summary>
        public Interpretacion_corporalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Interpretacion_corporalPagingModel { Interpretacion_corporals = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
