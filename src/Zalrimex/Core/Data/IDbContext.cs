using System.Data;

namespace Zalrimex.Core.Data
{
    /// <summary>
    /// Contexto de datos de un request: una conexión abierta a la base de datos
    /// </summary>
    public interface IDbContext
    {
        IDbConnection Connection { get; }
    }
}
