namespace Zalrimex.Services.Spartan_Object_Method_Characteristic
{
    public interface ISpartan_Object_Method_CharacteristicService
    {
    }

    public class Spartan_Object_Method_CharacteristicService : ISpartan_Object_Method_CharacteristicService
    {
    }
}
