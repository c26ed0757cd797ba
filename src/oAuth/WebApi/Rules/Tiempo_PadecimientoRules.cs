/*
 * Provides hook points around post, put, delete, get and list operations, plus a query templating
 * helper. Every Before hook returns true and every After hook is empty, so as written they neither
 * block nor change anything. ReplaceQuery finds FLD[...] tokens in a query. It hands each token,
 * with the matching property of the given object, to GeneralHelper.ReplaceFLD, and each rewritten
 * query feeds the next substitution.
 */
using System.Net.Http;
using System.Web;
using System.Web.Http;

using Zalrimex.Core.Classes.Tiempo_Padecimiento;
using Zalrimex.Core.Classes.Spartan_User;
using System.Text.RegularExpressions;
using System.Reflection;
using oAuth.WebApi.Helpers;

namespace oAuth.WebApi.Rules
{
    public static class Tiempo_PadecimientoRules
    {
        #region Validations

        /// <summary>
        /// Callers get true whatever the object holds, so no post is refused here.
        /// </summary>
        public static bool EjecutarValidacionesBeforePost(Tiempo_Padecimiento obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Tiempo_Padecimiento obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Tiempo_Padecimiento obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Tiempo_Padecimiento obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Tiempo_Padecimiento obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Tiempo_Padecimiento obj)
        {

        }
        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Tiempo_Padecimiento obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Tiempo_Padecimiento obj)
        {

        }

        public static string ReplaceQuery(string query, Tiempo_Padecimiento obj)
        {
            // A token is the literal FLD[ followed by one or more characters other than ] and then
            // ], so FLD[] is not matched.
            Regex rgx = new Regex("FLD\\[([^\\]]+)\\]");

            MatchCollection matches = rgx.Matches(query);

            string fieldName = "";

            foreach (var matche in matches)
            {
                // Captures of a whole match hold exactly one entry, so this inner loop runs once
                // per token.
                foreach (Capture capture in ((Match)matche).Captures)
                {
                    fieldName = capture.Value.Replace("FLD[", "").Replace("]", "");
                    // Looks up a public instance property on the runtime type, case-sensitively;
                    // an unknown name yields null, which is passed on to the helper.
                    PropertyInfo prop = obj.GetType().GetProperty(fieldName);
                    query = GeneralHelper.ReplaceFLD(query, fieldName, obj, prop, capture.Value);
                }

            }

            return query;
        }
        #endregion Validations
    }
}
