namespace Zalrimex.Core.Data
{
    /// <summary>
    /// Datos de conexión: cadena (o "name=X" de Web.config) y proveedor
    /// </summary>
    public class DataSettings
    {
        public string DataProvider { get; set; }
        public string DataConnectionString { get; set; }
    }
}
