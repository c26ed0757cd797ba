namespace Zalrimex.Core.Classes.LDAP
{
    /// <summary>
    /// Credenciales a validar contra el directorio (LDAP) del dominio
    /// </summary>
    public class ValidateUser
    {
        public string Domain { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
}
