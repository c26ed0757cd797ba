namespace Zalrimex.Services.Spartan_Metadata
{
    public interface ISpartan_MetadataService
    {
    }

    public class Spartan_MetadataService : ISpartan_MetadataService
    {
    }
}
