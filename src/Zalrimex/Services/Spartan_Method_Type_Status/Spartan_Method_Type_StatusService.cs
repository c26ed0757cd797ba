namespace Zalrimex.Services.Spartan_Method_Type_Status
{
    public interface ISpartan_Method_Type_StatusService
    {
    }

    public class Spartan_Method_Type_StatusService : ISpartan_Method_Type_StatusService
    {
    }
}
