namespace Zalrimex.Services.Spartan_Module_Object_Characteristic
{
    public interface ISpartan_Module_Object_CharacteristicService
    {
    }

    public class Spartan_Module_Object_CharacteristicService : ISpartan_Module_Object_CharacteristicService
    {
    }
}
