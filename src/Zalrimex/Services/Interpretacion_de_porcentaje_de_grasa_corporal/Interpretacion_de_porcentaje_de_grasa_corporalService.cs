/*
 * Serves Interpretacion_de_porcentaje_de_grasa_corporal records through
 * IInterpretacion_de_porcentaje_de_grasa_corporalService. The key lookup, listing, counting and
 * write members are inherited from BaseService<Interpretacion_de_porcentaje_de_grasa_corporal,
 * int>, so changes to their behaviour belong in the base class. Only ListaSelAll lives here.
 */
namespace Zalrimex.Services.Interpretacion_de_porcentaje_de_grasa_corporal
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Interpretacion_de_porcentaje_de_grasa_corporal;
    using Zalrimex.Core.Data;

    public interface IInterpretacion_de_porcentaje_de_grasa_corporalService
    {
        Interpretacion_de_porcentaje_de_grasa_corporal GetByKey(int Key, bool ConRelaciones = false);
        IList<Interpretacion_de_porcentaje_de_grasa_corporal> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Interpretacion_de_porcentaje_de_grasa_corporal> SelAllComplete(bool ConRelaciones = false);
        Interpretacion_de_porcentaje_de_grasa_corporalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Interpretacion_de_porcentaje_de_grasa_corporal entity);
        int Update(Interpretacion_de_porcentaje_de_grasa_corporal entity);
        int Update_Datos_Generales(Interpretacion_de_porcentaje_de_grasa_corporal entity);
        bool Delete(int Key);
    }

    public class Interpretacion_de_porcentaje_de_grasa_corporalService : BaseService<Interpretacion_de_porcentaje_de_grasa_corporal, int>, IInterpretacion_de_porcentaje_de_grasa_corporalService
    {
        /// <summary>
        /// The repository is forwarded to the base and never stored by this class.
        /// </summary>
        public Interpretacion_de_porcentaje_de_grasa_corporalService(IRepository<Interpretacion_de_porcentaje_de_grasa_corporal> repository) : base(repository)
        {
        }

        /// <summary>
        /// Builds a new paging model and fills its single assigned property with Pagina's result
        /// for the unchanged arguments. Callers on the class type must pass where and order, since
        /// only the interface declares empty-string defaults.
        /// </summary>
        public Interpretacion_de_porcentaje_de_grasa_corporalPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Interpretacion_de_porcentaje_de_grasa_corporalPagingModel { Interpretacion_de_porcentaje_de_grasa_corporals = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
