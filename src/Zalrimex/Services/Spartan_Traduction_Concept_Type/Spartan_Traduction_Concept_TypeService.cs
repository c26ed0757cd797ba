namespace Zalrimex.Services.Spartan_Traduction_Concept_Type
{
    public interface ISpartan_Traduction_Concept_TypeService
    {
    }

    public class Spartan_Traduction_Concept_TypeService : ISpartan_Traduction_Concept_TypeService
    {
    }
}
