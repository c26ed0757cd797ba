namespace Zalrimex.Services.Spartan_Traduction_Process_Data
{
    public interface ISpartan_Traduction_Process_DataService
    {
    }

    public class Spartan_Traduction_Process_DataService : ISpartan_Traduction_Process_DataService
    {
    }
}
