/*
 * Holds hooks run around post, put, delete, get and list, and a helper for filling query
 * placeholders. All Before hooks return true and all After hooks are empty, so they impose no
 * rules and make no changes as written. ReplaceQuery finds FLD[...] tokens in the incoming text
 * and resolves each name to a property of the object by reflection. It then calls
 * GeneralHelper.ReplaceFLD, and each call receives the query produced by the previous one.
 */
using System.Net.Http;
using System.Web;
using System.Web.Http;

using Zalrimex.Core.Classes.Unidades_de_Medida;
using Zalrimex.Core.Classes.Spartan_User;
using System.Text.RegularExpressions;
using System.Reflection;
using oAuth.WebApi.Helpers;

namespace oAuth.WebApi.Rules
{
    public static class Unidades_de_MedidaRules
    {
        #region Validations

        public static bool EjecutarValidacionesBeforePost(Unidades_de_Medida obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Unidades_de_Medida obj)
        {

        }

        /// <summary>
        /// Always true, so no update is blocked by this hook.
        /// </summary>
        public static bool EjecutarValidacionesBeforePut(Unidades_de_Medida obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Unidades_de_Medida obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Unidades_de_Medida obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Unidades_de_Medida obj)
        {

        }
        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Unidades_de_Medida obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Unidades_de_Medida obj)
        {

        }

        public static string ReplaceQuery(string query, Unidades_de_Medida obj)
        {
            // The pattern needs at least one non-] character inside the brackets, so FLD[] stays
            // in the query untouched.
            Regex rgx = new Regex("FLD\\[([^\\]]+)\\]");

            MatchCollection matches = rgx.Matches(query);

            string fieldName = "";

            foreach (var matche in matches)
            {
                // Only one capture exists per match, so the body runs once for each token found.
                foreach (Capture capture in ((Match)matche).Captures)
                {
                    // Turns a token such as FLD[Unit] into Unit.
                    fieldName = capture.Value.Replace("FLD[", "").Replace("]", "");
                    // Searches public instance properties of the runtime type by exact name; no
                    // match gives null.
                    PropertyInfo prop = obj.GetType().GetProperty(fieldName);
                    query = GeneralHelper.ReplaceFLD(query, fieldName, obj, prop, capture.Value);
                }

            }

            return query;
        }
        #endregion Validations
    }
}
