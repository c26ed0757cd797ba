namespace Zalrimex.Services.Spartan_Attribute_Type
{
    public interface ISpartan_Attribute_TypeService
    {
    }

    public class Spartan_Attribute_TypeService : ISpartan_Attribute_TypeService
    {
    }
}
