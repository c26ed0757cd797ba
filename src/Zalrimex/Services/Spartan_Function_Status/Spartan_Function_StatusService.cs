namespace Zalrimex.Services.Spartan_Function_Status
{
    public interface ISpartan_Function_StatusService
    {
    }

    public class Spartan_Function_StatusService : ISpartan_Function_StatusService
    {
    }
}
