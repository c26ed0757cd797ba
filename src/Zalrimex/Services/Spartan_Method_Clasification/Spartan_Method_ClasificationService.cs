namespace Zalrimex.Services.Spartan_Method_Clasification
{
    public interface ISpartan_Method_ClasificationService
    {
    }

    public class Spartan_Method_ClasificationService : ISpartan_Method_ClasificationService
    {
    }
}
