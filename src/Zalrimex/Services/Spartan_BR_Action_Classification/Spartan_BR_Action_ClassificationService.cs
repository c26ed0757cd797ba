namespace Zalrimex.Services.Spartan_BR_Action_Classification
{
    public interface ISpartan_BR_Action_ClassificationService
    {
    }

    public class Spartan_BR_Action_ClassificationService : ISpartan_BR_Action_ClassificationService
    {
    }
}
