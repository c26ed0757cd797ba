namespace Zalrimex.Services.Spartan_Report_Function
{
    public interface ISpartan_Report_FunctionService
    {
    }

    public class Spartan_Report_FunctionService : ISpartan_Report_FunctionService
    {
    }
}
