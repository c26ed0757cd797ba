namespace Zalrimex.Services.Spartan_Control_Type
{
    public interface ISpartan_Control_TypeService
    {
    }

    public class Spartan_Control_TypeService : ISpartan_Control_TypeService
    {
    }
}
