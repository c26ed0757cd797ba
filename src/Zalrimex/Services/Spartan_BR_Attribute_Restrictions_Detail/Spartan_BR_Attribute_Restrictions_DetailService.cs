namespace Zalrimex.Services.Spartan_BR_Attribute_Restrictions_Detail
{
    public interface ISpartan_BR_Attribute_Restrictions_DetailService
    {
    }

    public class Spartan_BR_Attribute_Restrictions_DetailService : ISpartan_BR_Attribute_Restrictions_DetailService
    {
    }
}
