namespace Zalrimex.Services.Spartan_BR_Peer_Review
{
    public interface ISpartan_BR_Peer_ReviewService
    {
    }

    public class Spartan_BR_Peer_ReviewService : ISpartan_BR_Peer_ReviewService
    {
    }
}
