namespace Zalrimex.Services.Spartan_Object_Method_Status
{
    public interface ISpartan_Object_Method_StatusService
    {
    }

    public class Spartan_Object_Method_StatusService : ISpartan_Object_Method_StatusService
    {
    }
}
