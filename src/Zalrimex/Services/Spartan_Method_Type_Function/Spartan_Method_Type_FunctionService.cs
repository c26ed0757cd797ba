namespace Zalrimex.Services.Spartan_Method_Type_Function
{
    public interface ISpartan_Method_Type_FunctionService
    {
    }

    public class Spartan_Method_Type_FunctionService : ISpartan_Method_Type_FunctionService
    {
    }
}
