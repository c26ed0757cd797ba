/*
 * Declares an empty interface and a class that implements it.
 */
namespace Zalrimex.Services.Categorias_de_platillos
{
    public interface ICategorias_de_platillosService
    {
    }

    public class Categorias_de_platillosService : ICategorias_de_platillosService
    {
    }
}
