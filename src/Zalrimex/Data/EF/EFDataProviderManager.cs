using Zalrimex.Core.Data;

namespace Zalrimex.Data.EF
{
    public class EFDataProviderManager : BaseDataProviderManager
    {
        public EFDataProviderManager(DataSettings settings) : base(settings)
        {
        }

        public override IDataProvider LoadDataProvider()
        {
            return new EFDataProvider();
        }
    }

    /// <summary>
    /// Proveedor ADO.NET: la fábrica sale del providerName de la cadena de conexión (ver TTObjectContext)
    /// </summary>
    public class EFDataProvider : IDataProvider
    {
    }
}
