/*
 * Declares an empty service contract and an empty class implementing it.
 */
namespace Zalrimex.Services.Spartan_File
{
    public interface ISpartan_FileService
    {
    }

    public class Spartan_FileService : ISpartan_FileService
    {
    }
}
