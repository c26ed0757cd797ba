/*
 * Supplies the validation hooks and the query-token filler for Frecuencia_Ejercicio records. Every
 * Before hook returns true without examining its input, and every After hook has an empty body, so
 * none of them rejects or alters a record. ReplaceQuery scans a query for FLD[Name] tokens and
 * looks up the public property Name on the record by reflection. It passes the token, the property
 * and the record to GeneralHelper.ReplaceFLD, and each result becomes the query for the next
 * token.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Frecuencia_Ejercicio;
using System;
using System.Reflection;
using System.Web;
using System.Text.RegularExpressions;

namespace oAuth.WebApi.Rules
{
    public static class Frecuencia_EjercicioRules
    {
        /// <summary>
        /// Returns true for any argument, null included, because obj is never read.
        /// </summary>
        public static bool EjecutarValidacionesBeforePost(Frecuencia_Ejercicio obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Frecuencia_Ejercicio obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Frecuencia_Ejercicio obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Frecuencia_Ejercicio obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Frecuencia_Ejercicio obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Frecuencia_Ejercicio obj)
        {

        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Frecuencia_Ejercicio obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Frecuencia_Ejercicio obj)
        {

        }

        public static string ReplaceQuery(string query, Frecuencia_Ejercicio obj)
        {
            // Matches FLD[ followed by one or more characters other than ], then ]; for example
            // "WHERE Id = FLD[Folio]" yields the token FLD[Folio].
            Regex fldRegex = new Regex("FLD\\[([^\\]]+)\\]");
            MatchCollection matches = fldRegex.Matches(query);
            string toReplace = "";
            foreach (Match m in matches)
            {
                foreach (Capture c in m.Captures)
                {
                    toReplace = c.Value.Replace("FLD[", "").Replace("]", "");
                    PropertyInfo prop = obj.GetType().GetProperty(toReplace);
                    query = GeneralHelper.ReplaceFLD(query, toReplace, obj, prop, c.Value);
                }
            }
            return query;
        }
    }
}
