namespace Zalrimex.Services.Spartan_Traduction_Process
{
    public interface ISpartan_Traduction_ProcessService
    {
    }

    public class Spartan_Traduction_ProcessService : ISpartan_Traduction_ProcessService
    {
    }
}
