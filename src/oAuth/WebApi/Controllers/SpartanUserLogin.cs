using System.Net.Http;
using System.Web.Http;
using Autofac;
using Zalrimex.Core.Classes.Spartan_User;
using Zalrimex.Services.Spartan_User;
using Zalrimex.Core.Classes.Roles;
using Zalrimex.Core.Classes.Spartan_Role;
using Zalrimex.Core.Classes.Spartan_Session.Domain;
using System.DirectoryServices.AccountManagement;
using Zalrimex.Core.Classes.Helper;

namespace oAuth.WebApi.Controllers
{
    public class SpartanUserLogin
    {
        public string username { get; set; }
        public string password { get; set; }
    }
}
