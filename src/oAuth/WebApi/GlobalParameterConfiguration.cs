/*
 * Loads the PathFiles app setting into a settable static folder path, once, in the static
 * constructor.
 */
using System.Configuration;

namespace oAuth.WebApi
{
    public static class GlobalParameterConfiguration
    {
        public static string FileFolderLocation { get; set; }
        static GlobalParameterConfiguration()
        {
            FileFolderLocation = ConfigurationManager.AppSettings["PathFiles"];
        }
    }
}
