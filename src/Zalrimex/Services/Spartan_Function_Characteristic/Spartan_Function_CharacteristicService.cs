namespace Zalrimex.Services.Spartan_Function_Characteristic
{
    public interface ISpartan_Function_CharacteristicService
    {
    }

    public class Spartan_Function_CharacteristicService : ISpartan_Function_CharacteristicService
    {
    }
}
