namespace Zalrimex.Services.Spartan_Report_Presentation_Type
{
    public interface ISpartan_Report_Presentation_TypeService
    {
    }

    public class Spartan_Report_Presentation_TypeService : ISpartan_Report_Presentation_TypeService
    {
    }
}
