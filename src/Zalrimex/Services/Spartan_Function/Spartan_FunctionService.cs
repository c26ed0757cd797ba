namespace Zalrimex.Services.Spartan_Function
{
    public interface ISpartan_FunctionService
    {
    }

    public class Spartan_FunctionService : ISpartan_FunctionService
    {
    }
}
