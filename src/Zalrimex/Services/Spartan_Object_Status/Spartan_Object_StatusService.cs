namespace Zalrimex.Services.Spartan_Object_Status
{
    public interface ISpartan_Object_StatusService
    {
    }

    public class Spartan_Object_StatusService : ISpartan_Object_StatusService
    {
    }
}
