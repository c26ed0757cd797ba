/*
 * Offers Detalle_Terapia_Hormonal records through an interface that the class satisfies mostly by
 * inheritance from BaseService keyed by int. The class adds one method that converts the base page
 * result into the type-specific paging model.
 */
namespace Zalrimex.Services.Detalle_Terapia_Hormonal
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Detalle_Terapia_Hormonal;
    using Zalrimex.Core.Data;

    public interface IDetalle_Terapia_HormonalService
    {
        Detalle_Terapia_Hormonal GetByKey(int Key, bool ConRelaciones = false);
        IList<Detalle_Terapia_Hormonal> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Detalle_Terapia_Hormonal> SelAllComplete(bool ConRelaciones = false);
        Detalle_Terapia_HormonalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Detalle_Terapia_Hormonal entity);
        int Update(Detalle_Terapia_Hormonal entity);
        /// <summary>
        /// Takes the same entity parameter as Update; what each of the two writes is decided in the
        /// base class.
        /// </summary>
        int Update_Datos_Generales(Detalle_Terapia_Hormonal entity);
        bool Delete(int Key);
    }

    public class Detalle_Terapia_HormonalService : BaseService<Detalle_Terapia_Hormonal, int>, IDetalle_Terapia_HormonalService
    {
        public Detalle_Terapia_HormonalService(IRepository<Detalle_Terapia_Hormonal> repository) : base(repository)
        {
        }

        /// <summary>
        /// Passes startRowIndex and maximumRows to Pagina as received, with no checks here.
        /// </summary>
        public Detalle_Terapia_HormonalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Detalle_Terapia_HormonalPagingModel { Detalle_Terapia_Hormonals = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
