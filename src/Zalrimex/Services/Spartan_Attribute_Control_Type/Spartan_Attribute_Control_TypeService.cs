namespace Zalrimex.Services.Spartan_Attribute_Control_Type
{
    public interface ISpartan_Attribute_Control_TypeService
    {
    }

    public class Spartan_Attribute_Control_TypeService : ISpartan_Attribute_Control_TypeService
    {
    }
}
