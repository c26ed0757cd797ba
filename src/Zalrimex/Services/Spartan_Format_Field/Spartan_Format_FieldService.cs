namespace Zalrimex.Services.Spartan_Format_Field
{
    public interface ISpartan_Format_FieldService
    {
    }

    public class Spartan_Format_FieldService : ISpartan_Format_FieldService
    {
    }
}
