/*
 * Exposes the Padecimientos hooks that bracket each operation, along with query placeholder
 * substitution. As written, the Before hooks accept every input by returning true, and the After
 * hooks contain no statements. ReplaceQuery looks for FLD[Name] placeholders, finds the public
 * property Name on the record by reflection, and gives GeneralHelper.ReplaceFLD the current query
 * to rewrite for that placeholder.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Padecimientos;
using System;
using System.Reflection;
using System.Web;
using System.Text.RegularExpressions;

namespace oAuth.WebApi.Rules
{
    public static class PadecimientosRules
    {
        public static bool EjecutarValidacionesBeforePost(Padecimientos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Padecimientos obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Padecimientos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Padecimientos obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Padecimientos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Padecimientos obj)
        {

        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Padecimientos obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Padecimientos obj)
        {

        }

        public static string ReplaceQuery(string query, Padecimientos obj)
        {
            Regex fldRegex = new Regex("FLD\\[([^\\]]+)\\]");
            MatchCollection matches = fldRegex.Matches(query);
            string toReplace = "";
            foreach (Match m in matches)
            {
                foreach (Capture c in m.Captures)
                {
                    // Deletes the FLD[ prefix and the closing ], turning FLD[Descripcion] into
                    // Descripcion for the property lookup.
                    toReplace = c.Value.Replace("FLD[", "").Replace("]", "");
                    PropertyInfo prop = obj.GetType().GetProperty(toReplace);
                    query = GeneralHelper.ReplaceFLD(query, toReplace, obj, prop, c.Value);
                }
            }
            // The result is the query after the last ReplaceFLD call, or the input itself when it
            // held no FLD[...] token.
            return query;
        }
    }
}
