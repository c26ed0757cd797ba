namespace Zalrimex.Services.Detalle_Laboratorios_Clinicos
{
    public interface IDetalle_Laboratorios_ClinicosService
    {
    }

    public class Detalle_Laboratorios_ClinicosService : IDetalle_Laboratorios_ClinicosService
    {
    }
}
