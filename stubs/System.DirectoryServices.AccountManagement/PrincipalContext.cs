// Stand-in for System.DirectoryServices.AccountManagement (not in Mono): only PrincipalContext(ContextType, string),
// ValidateCredentials(string, string) and ContextType. The domain names the LDAP server (host or host:port);
// the user's entry is looked up anonymously by uid, sAMAccountName or cn, then bound with the password.
using System;
using Novell.Directory.Ldap;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine,
        Domain,
        ApplicationDirectory
    }

    public class PrincipalContext : IDisposable
    {
        private readonly string host;
        private readonly int port = LdapConnection.DEFAULT_PORT;

        public PrincipalContext(ContextType contextType, string name)
        {
            // contextType is ignored and name is taken as host or host:port, whereas the
            // System.DirectoryServices.AccountManagement class acts on the context type, for
            // example checking local accounts for Machine.
            var partes = (name ?? "").Split(':');
            host = partes[0];
            if (partes.Length > 1)
                port = int.Parse(partes[1]);
        }

        public bool ValidateCredentials(string userName, string password)
        {
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
                return false;
            var conexion = new LdapConnection();
            try
            {
                conexion.Connect(host, port);
                string dn = null;
                var raiz = conexion.Read("", new[] { "namingContexts" }).getAttribute("namingContexts");
                foreach (var baseDn in raiz == null ? new string[0] : raiz.StringValueArray)
                {
                    var filtro = string.Format("(|(uid={0})(sAMAccountName={0})(cn={0}))", Escapa(userName));
                    var resultados = conexion.Search(baseDn, LdapConnection.SCOPE_SUB, filtro, new[] { "dn" }, false);
                    while (dn == null && resultados.hasMore())
                        dn = resultados.next().DN;
                    if (dn != null)
                        break;
                }
                if (dn == null)
                    return false;
                conexion.Bind(dn, password);
                return conexion.Bound;
            }
            catch (LdapException ex)
            {
                if (ex.ResultCode == LdapException.INVALID_CREDENTIALS)
                    return false;
                throw;
            }
            finally
            {
                if (conexion.Connected)
                    conexion.Disconnect();
            }
        }

        private static string Escapa(string valor)
        {
            return valor.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        public void Dispose()
        {
        }
    }
}
