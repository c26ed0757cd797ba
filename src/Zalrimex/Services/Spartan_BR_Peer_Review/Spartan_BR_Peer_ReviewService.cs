/*
 * Service over int-keyed Spartan_BR_Peer_Review records. Every interface member except ListaSelAll
 * is met by public members inherited from BaseService, which takes the injected repository. The
 * class adds no state of its own.
 */
namespace Zalrimex.Services.Spartan_BR_Peer_Review
{
    using System.Collections.Generic;
    using Zalrimex.Core.Classes.Spartan_BR_Peer_Review;
    using Zalrimex.Core.Data;

    /// <summary>
    /// ConRelaciones defaults to false on every member that takes it. where and order default to
    /// empty strings when called through this interface.
    /// </summary>
    public interface ISpartan_BR_Peer_ReviewService
    {
        Spartan_BR_Peer_Review GetByKey(int Key, bool ConRelaciones = false);
        IList<Spartan_BR_Peer_Review> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Spartan_BR_Peer_Review> SelAllComplete(bool ConRelaciones = false);
        Spartan_BR_Peer_ReviewPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Spartan_BR_Peer_Review entity);
        int Update(Spartan_BR_Peer_Review entity);
        bool Delete(int Key);
    }

    public class Spartan_BR_Peer_ReviewService : BaseService<Spartan_BR_Peer_Review, int>, ISpartan_BR_Peer_ReviewService
    {
        public Spartan_BR_Peer_ReviewService(IRepository<Spartan_BR_Peer_Review> repository) : base(repository)
        {
        }

        public Spartan_BR_Peer_ReviewPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            // A new model is returned on each call, holding only Pagina's result in
            // Spartan_BR_Peer_Reviews for the given row window, filter and order.
            return new Spartan_BR_Peer_ReviewPagingModel { Spartan_BR_Peer_Reviews = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
