namespace Zalrimex.Services.Spartan_Function_Type_Status
{
    public interface ISpartan_Function_Type_StatusService
    {
    }

    public class Spartan_Function_Type_StatusService : ISpartan_Function_Type_StatusService
    {
    }
}
