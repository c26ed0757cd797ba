namespace Zalrimex.Services.Profesiones
{
    public interface IProfesionesService
    {
    }

    public class ProfesionesService : IProfesionesService
    {
    }
}
