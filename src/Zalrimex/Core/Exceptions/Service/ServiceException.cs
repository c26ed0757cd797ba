using System;

namespace Zalrimex.Core.Exceptions.Service
{
    /// <summary>
    /// Error de la capa de servicios (p. ej. de la base de datos) que los controllers responden con 500
    /// </summary>
    public class ServiceException : Exception
    {
        public ServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
