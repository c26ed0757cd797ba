/*
 * Plain data holder for a login request, carrying a user name and a password as settable string
 * properties.
 */
using System.Net.Http;
using System.Web.Http;
using Autofac;
using Zalrimex.Core.Classes.Spartan_User;
using Zalrimex.Services.Spartan_User;
using System.DirectoryServices.AccountManagement;

namespace oAuth.WebApi.Controllers
{
    public class SpartanUserLogin
    {
        public string username { get; set; }
        public string password { get; set; }
    }
}
