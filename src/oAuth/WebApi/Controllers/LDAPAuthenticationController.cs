/*
 * Checks a user name and password against the directory domain named in the request and answers
 * with a JSON boolean, always with status 200.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.DirectoryServices.AccountManagement;
using Zalrimex.Core.Classes.LDAP;

namespace oAuth.WebApi.Controllers
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class LDAPAuthenticationController : ApiController
    {
        public string APIAction = "";

        public LDAPAuthenticationController()
        {
            this.APIAction = "/api/LDAPAuthentication";
        }

        /// <summary>
        /// LDAP Authentication method
        /// </summary>
        /// <param name="objLDAP"></param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage ValidateLDAP(ValidateUser objLDAP)
        {
            // Stays false unless validation succeeds, and every exception is caught and ignored.
            // An unreachable domain or a null request body therefore also reports false.
            bool result = false;
            
            try
            {
                // The using block disposes the domain context right after the single credential
                // check.
                using (PrincipalContext context = new PrincipalContext(ContextType.Domain, objLDAP.Domain))
                {
                    result = context.ValidateCredentials(objLDAP.User, objLDAP.Password);
                }

            }
            catch (Exception)
            {
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
