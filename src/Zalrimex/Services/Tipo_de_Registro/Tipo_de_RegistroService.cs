namespace Zalrimex.Services.Tipo_de_Registro
{
    public interface ITipo_de_RegistroService
    {
    }

    public class Tipo_de_RegistroService : ITipo_de_RegistroService
    {
    }
}
