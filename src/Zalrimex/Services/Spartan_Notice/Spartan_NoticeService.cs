/*
 * Declares an empty service contract and an implementation with no members.
 */
namespace Zalrimex.Services.Spartan_Notice
{
    public interface ISpartan_NoticeService
    {
    }

    public class Spartan_NoticeService : ISpartan_NoticeService
    {
    }
}
