/*
 * Int-keyed service for Tipo_Modificacion_Alimentos. BaseService implements lookup, listing,
 * counting, insert, Update, Update_Datos_Generales and Delete, and the class adds ListaSelAll on
 * top of Pagina.
 */
namespace Zalrimex.Services.Tipo_Modificacion_Alimentos
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Tipo_Modificacion_Alimentos;
    using Zalrimex.Core.Data;

    public interface ITipo_Modificacion_AlimentosService
    {
        Tipo_Modificacion_Alimentos GetByKey(int Key, bool ConRelaciones = false);
        IList<Tipo_Modificacion_Alimentos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Tipo_Modificacion_Alimentos> SelAllComplete(bool ConRelaciones = false);
        Tipo_Modificacion_AlimentosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        /// <summary>
        /// Takes where with no default, unlike ListaSelAll, so a count call must always name its
        /// filter.
        /// </summary>
        int ListaSelAllCount(string where);
        int Insert(Tipo_Modificacion_Alimentos entity);
        int Update(Tipo_Modificacion_Alimentos entity);
        int Update_Datos_Generales(Tipo_Modificacion_Alimentos entity);
        bool Delete(int Key);
    }

    public class Tipo_Modificacion_AlimentosService : BaseService<Tipo_Modificacion_Alimentos, int>, ITipo_Modificacion_AlimentosService
    {
        public Tipo_Modificacion_AlimentosService(IRepository<Tipo_Modificacion_Alimentos> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns a new model on each call, whose Tipo_Modificacion_Alimentoss list is whatever
        /// Pagina yields for the given page and filter.
        /// </summary>
        public Tipo_Modificacion_AlimentosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Tipo_Modificacion_AlimentosPagingModel { Tipo_Modificacion_Alimentoss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
