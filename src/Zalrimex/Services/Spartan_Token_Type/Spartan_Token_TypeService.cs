namespace Zalrimex.Services.Spartan_Token_Type
{
    public interface ISpartan_Token_TypeService
    {
    }

    public class Spartan_Token_TypeService : ISpartan_Token_TypeService
    {
    }
}
