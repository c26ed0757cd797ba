/*
 * Provides int-keyed Spartan_BR_Presentation_Control_Type records through a service interface. It
 * covers lookup by key, filtered listing, a complete listing, paging, counting and the three write
 * operations. Only the paging wrapper lives in the class; everything else is inherited from
 * BaseService, which gets the injected repository.
 */
namespace Zalrimex.Services.Spartan_BR_Presentation_Control_Type
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Presentation_Control_Type;
    using Zalrimex.Core.Data;

    /// <summary>
    /// The empty-string defaults for where and order hold only for calls made through this
    /// interface. ListaSelAllCount has no default for where.
    /// </summary>
    public interface ISpartan_BR_Presentation_Control_TypeService
    {
        Spartan_BR_Presentation_Control_Type GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_Presentation_Control_Type> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Presentation_Control_Type> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Presentation_Control_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Presentation_Control_Type entity);
        int Update(Spartan_BR_Presentation_Control_Type entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_Presentation_Control_TypeService : BaseService<Spartan_BR_Presentation_Control_Type, int>, ISpartan_BR_Presentation_Control_TypeService
    {
        public Spartan_BR_Presentation_Control_TypeService(IRepository<Spartan_BR_Presentation_Control_Type> repository) : base(repository)
        {
        }

        public Spartan_BR_Presentation_Control_TypePagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // Pagina receives the four arguments unchanged. Its result becomes
            // Spartan_BR_Presentation_Control_Types, the only property set on the returned model.
            return new Spartan_BR_Presentation_Control_TypePagingModel { Spartan_BR_Presentation_Control_Types = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
