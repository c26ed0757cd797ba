namespace Zalrimex.Services.Spartan_BR_Presentation_Control_Type
{
    public interface ISpartan_BR_Presentation_Control_TypeService
    {
    }

    public class Spartan_BR_Presentation_Control_TypeService : ISpartan_BR_Presentation_Control_TypeService
    {
    }
}
