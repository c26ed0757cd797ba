namespace Zalrimex.Services.Estado_de_Animo
{
    public interface IEstado_de_AnimoService
    {
    }

    public class Estado_de_AnimoService : IEstado_de_AnimoService
    {
    }
}
