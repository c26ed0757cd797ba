namespace Zalrimex.Services.Spartan_Object_Characteristic
{
    public interface ISpartan_Object_CharacteristicService
    {
    }

    public class Spartan_Object_CharacteristicService : ISpartan_Object_CharacteristicService
    {
    }
}
