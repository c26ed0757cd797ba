/*
 * The service contract and its implementation are both empty, so nothing here reads or writes
 * data.
 */
namespace Zalrimex.Services.Spartan_User_Quicklink
{
    public interface ISpartan_User_QuicklinkService
    {
    }

    public class Spartan_User_QuicklinkService : ISpartan_User_QuicklinkService
    {
    }
}
