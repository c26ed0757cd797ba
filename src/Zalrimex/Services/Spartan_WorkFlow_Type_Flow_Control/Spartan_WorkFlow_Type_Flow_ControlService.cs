/*
 * Spartan_WorkFlow_Type_Flow_Control data is served by a short-keyed BaseService subclass. It
 * inherits every interface member except the paging wrapper, which it defines itself.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Type_Flow_Control
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_WorkFlow_Type_Flow_Control;
    using Zalrimex.Core.Data;

    public interface ISpartan_WorkFlow_Type_Flow_ControlService
    {
        /// <summary>
        /// Key is short, so a constant such as 5 converts implicitly. An int variable needs an
        /// explicit cast before it can be passed to GetByKey or Delete.
        /// </summary>
        Spartan_WorkFlow_Type_Flow_Control GetByKey(short Key, bool ConRelaciones = false);
        IList<Spartan_WorkFlow_Type_Flow_Control> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_WorkFlow_Type_Flow_Control> SelAllComplete(bool ConRelaciones = false);
        Spartan_WorkFlow_Type_Flow_ControlPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_WorkFlow_Type_Flow_Control entity);
        int Update(Spartan_WorkFlow_Type_Flow_Control entity);
        bool Delete(short Key);
    }

    public class Spartan_WorkFlow_Type_Flow_ControlService : BaseService<Spartan_WorkFlow_Type_Flow_Control, short>, ISpartan_WorkFlow_Type_Flow_ControlService
    {
        public Spartan_WorkFlow_Type_Flow_ControlService(IRepository<Spartan_WorkFlow_Type_Flow_Control> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns Pagina's rows inside a new Spartan_WorkFlow_Type_Flow_ControlPagingModel. No
        /// other property of that model is set here, and each call builds its own instance.
        /// </summary>
        public Spartan_WorkFlow_Type_Flow_ControlPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Spartan_WorkFlow_Type_Flow_ControlPagingModel { Spartan_WorkFlow_Type_Flow_Controls = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
