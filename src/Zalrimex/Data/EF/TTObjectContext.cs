/*
 * Opens one ADO.NET connection per instance. The constructor resolves the connection string and
 * the provider name, the Connection getter creates and opens the connection on first use, and
 * Dispose releases it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using Zalrimex.Core.Data;

namespace Zalrimex.Data.EF
{
    /// <summary>
    /// Contexto de datos sobre ADO.NET. "name=X" toma la cadena X de Web.config y su providerName elige la fábrica.
    /// </summary>
    public class TTObjectContext : IDbContext, IDisposable
    {
        private readonly string connectionString;
        private readonly string providerName;
        private DbConnection connection;

        public TTObjectContext(string nameOrConnectionString)
        {
            connectionString = nameOrConnectionString;
            // SqlClient is the default. A case-insensitive "name=" prefix makes the rest a key
            // into ConnectionStrings, so "name=Main" looks up "Main". A missing entry throws, and
            // an entry with an empty providerName keeps SqlClient.
            providerName = "System.Data.SqlClient";
            if (nameOrConnectionString.StartsWith("name=", StringComparison.OrdinalIgnoreCase))
            {
                var entry = ConfigurationManager.ConnectionStrings[nameOrConnectionString.Substring(5)];
                if (entry == null)
                    throw new ConfigurationErrorsException("No connection string named " + nameOrConnectionString.Substring(5));
                connectionString = entry.ConnectionString;
                if (!string.IsNullOrEmpty(entry.ProviderName))
                    providerName = entry.ProviderName;
            }
        }

        public IDbConnection Connection
        {
            get
            {
                // The connection is created and opened on first access, then reused on every later
                // access. Because Dispose sets it to null, a later access opens a fresh
                // connection.
                if (connection == null)
                {
                    connection = DbProviderFactories.GetFactory(providerName).CreateConnection();
                    connection.ConnectionString = connectionString;
                    connection.Open();
                }
                return connection;
            }
        }

        public void Dispose()
        {
            if (connection != null)
                connection.Dispose();
            connection = null;
        }
    }
}
