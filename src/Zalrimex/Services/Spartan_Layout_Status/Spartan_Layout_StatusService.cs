namespace Zalrimex.Services.Spartan_Layout_Status
{
    public interface ISpartan_Layout_StatusService
    {
    }

    public class Spartan_Layout_StatusService : ISpartan_Layout_StatusService
    {
    }
}
