namespace Zalrimex.Services.Spartan_System
{
    public interface ISpartan_SystemService
    {
    }

    public class Spartan_SystemService : ISpartan_SystemService
    {
    }
}
