namespace Zalrimex.Services.Metodos_de_Pago_Paciente
{
    public interface IMetodos_de_Pago_PacienteService
    {
    }

    public class Metodos_de_Pago_PacienteService : IMetodos_de_Pago_PacienteService
    {
    }
}
