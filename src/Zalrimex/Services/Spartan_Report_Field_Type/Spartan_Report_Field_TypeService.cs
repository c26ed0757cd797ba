namespace Zalrimex.Services.Spartan_Report_Field_Type
{
    public interface ISpartan_Report_Field_TypeService
    {
    }

    public class Spartan_Report_Field_TypeService : ISpartan_Report_Field_TypeService
    {
    }
}
