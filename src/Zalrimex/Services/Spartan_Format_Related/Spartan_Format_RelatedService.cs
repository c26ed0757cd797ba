namespace Zalrimex.Services.Spartan_Format_Related
{
    public interface ISpartan_Format_RelatedService
    {
    }

    public class Spartan_Format_RelatedService : ISpartan_Format_RelatedService
    {
    }
}
