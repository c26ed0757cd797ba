namespace Zalrimex.Services.Parentescos_Empleados
{
    public interface IParentescos_EmpleadosService
    {
    }

    public class Parentescos_EmpleadosService : IParentescos_EmpleadosService
    {
    }
}
