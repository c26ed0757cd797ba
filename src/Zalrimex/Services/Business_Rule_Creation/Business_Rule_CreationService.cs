namespace Zalrimex.Services.Business_Rule_Creation
{
    public interface IBusiness_Rule_CreationService
    {
    }

    public class Business_Rule_CreationService : IBusiness_Rule_CreationService
    {
    }
}
