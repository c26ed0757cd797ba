namespace Zalrimex.Services.Spartan_Function_Characteristic_Config
{
    public interface ISpartan_Function_Characteristic_ConfigService
    {
    }

    public class Spartan_Function_Characteristic_ConfigService : ISpartan_Function_Characteristic_ConfigService
    {
    }
}
