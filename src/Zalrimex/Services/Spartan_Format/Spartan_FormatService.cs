namespace Zalrimex.Services.Spartan_Format
{
    public interface ISpartan_FormatService
    {
    }

    public class Spartan_FormatService : ISpartan_FormatService
    {
    }
}
