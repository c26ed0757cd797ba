/*
 * Carries the per-operation hooks for Marca records together with a filler for FLD[Name]
 * placeholders in query strings. None of the Before hooks inspects the record; each one returns
 * true. None of the After hooks has a body. ReplaceQuery matches every placeholder, maps its name
 * to a property of the record through reflection, and threads the query through
 * GeneralHelper.ReplaceFLD once per placeholder.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Marca;
using System;
using System.Reflection;
using System.Web;
using System.Text.RegularExpressions;

namespace oAuth.WebApi.Rules
{
    public static class MarcaRules
    {
        public static bool EjecutarValidacionesBeforePost(Marca obj)
        {
            // Returns true whatever Marca is passed, null included.
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Marca obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Marca obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Marca obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Marca obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Marca obj)
        {

        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Marca obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Marca obj)
        {

        }

        public static string ReplaceQuery(string query, Marca obj)
        {
            Regex fldRegex = new Regex("FLD\\[([^\\]]+)\\]");
            // An empty query produces no matches and comes back unchanged; a null query makes
            // Regex.Matches throw ArgumentNullException before any replacement.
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
