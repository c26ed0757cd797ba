namespace Zalrimex.Services.Spartan_Report_Presentation_View
{
    public interface ISpartan_Report_Presentation_ViewService
    {
    }

    public class Spartan_Report_Presentation_ViewService : ISpartan_Report_Presentation_ViewService
    {
    }
}
