namespace Zalrimex.Core.Data
{
    /// <summary>
    /// Proveedor de datos que carga BaseDataProviderManager.LoadDataProvider
    /// </summary>
    public interface IDataProvider
    {
    }
}
