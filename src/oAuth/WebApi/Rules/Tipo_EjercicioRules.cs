/*
 * Gives hook methods for each CRUD step on the entity and a helper that fills FLD[...]
 * placeholders in a query from the entity's properties. The Before methods return true
 * unconditionally and the After methods have no body. ReplaceQuery collects all matches from the
 * incoming text once, then rewrites the query token by token through GeneralHelper.ReplaceFLD.
 */
using System.Net.Http;
using System.Web;
using System.Web.Http;

using Zalrimex.Core.Classes.Tipo_Ejercicio;
using Zalrimex.Core.Classes.Spartan_User;
using System.Text.RegularExpressions;
using System.Reflection;
using oAuth.WebApi.Helpers;

namespace oAuth.WebApi.Rules
{
    public static class Tipo_EjercicioRules
    {
        #region Validations

        /// <summary>
        /// Always true, so a post is never stopped by this hook.
        /// </summary>
        public static bool EjecutarValidacionesBeforePost(Tipo_Ejercicio obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Tipo_Ejercicio obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Tipo_Ejercicio obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Tipo_Ejercicio obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Tipo_Ejercicio obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Tipo_Ejercicio obj)
        {

        }
        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Tipo_Ejercicio obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Tipo_Ejercicio obj)
        {

        }

        public static string ReplaceQuery(string query, Tipo_Ejercicio obj)
        {
            Regex rgx = new Regex("FLD\\[([^\\]]+)\\]");

            MatchCollection matches = rgx.Matches(query);

            string fieldName = "";

            // The matches come from the original query, so replacements made inside the loop are
            // not rescanned for new tokens.
            foreach (var matche in matches)
            {
                foreach (Capture capture in ((Match)matche).Captures)
                {
                    // Stripping the brackets from a token such as FLD[Name] leaves Name. The inner
                    // text cannot contain ], so removing every ] only strips the closing one.
                    fieldName = capture.Value.Replace("FLD[", "").Replace("]", "");
                    // GetProperty on the runtime type returns null when no public property has
                    // this exact name.
                    PropertyInfo prop = obj.GetType().GetProperty(fieldName);
                    query = GeneralHelper.ReplaceFLD(query, fieldName, obj, prop, capture.Value);
                }

            }

            return query;
        }
        #endregion Validations
    }
}
