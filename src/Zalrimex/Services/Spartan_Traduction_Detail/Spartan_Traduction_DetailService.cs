namespace Zalrimex.Services.Spartan_Traduction_Detail
{
    public interface ISpartan_Traduction_DetailService
    {
    }

    public class Spartan_Traduction_DetailService : ISpartan_Traduction_DetailService
    {
    }
}
