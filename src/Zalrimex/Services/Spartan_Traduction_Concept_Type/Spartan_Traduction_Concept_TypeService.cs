/*
 * Exposes the full set of operations, including delete, for Spartan_Traduction_Concept_Type
 * records with an int key. BaseService, built from the injected repository, implements all but one
 * of them. The remaining method, ListaSelAll, places the inherited Pagina result inside the
 * concept-type paging model.
 */
namespace Zalrimex.Services.Spartan_Traduction_Concept_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_Traduction_Concept_Type;
    using Zalrimex.Core.Data;

    public interface ISpartan_Traduction_Concept_TypeService
    {
        Spartan_Traduction_Concept_Type GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_Traduction_Concept_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_Traduction_Concept_Type> SelAllComplete(bool ConRelaciones = false);
        /// <summary>
        /// Interface callers may omit where and order and receive empty strings. Direct calls on
        /// the class must supply both, since its method lists no defaults.
        /// </summary>
        Spartan_Traduction_Concept_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_Traduction_Concept_Type entity);
        int Update(Spartan_Traduction_Concept_Type entity);
        bool Delete(int Key);
    }

    public class Spartan_Traduction_Concept_TypeService : BaseService<Spartan_Traduction_Concept_Type, int>, ISpartan_Traduction_Concept_TypeService
    {
        public Spartan_Traduction_Concept_TypeService(IRepository<Spartan_Traduction_Concept_Type> repository) : base(repository)
        {
        }

        public Spartan_Traduction_Concept_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_Traduction_Concept_TypePagingModel { Spartan_Traduction_Concept_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
