/*
 * Pairs the Pais operation hooks with a filler for FLD[Name] query placeholders. Before hooks
 * return true and After hooks are empty, so they impose no rules. ReplaceQuery turns each
 * placeholder into a property lookup on the record. It then lets GeneralHelper.ReplaceFLD rewrite
 * the query, reusing each output as the next input.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Pais;
using System;
using System.Reflection;
using System.Web;
using System.Text.RegularExpressions;

namespace oAuth.WebApi.Rules
{
    public static class PaisRules
    {
        public static bool EjecutarValidacionesBeforePost(Pais obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Pais obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Pais obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Pais obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Pais obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Pais obj)
        {

        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Pais obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Pais obj)
        {

        }

        public static string ReplaceQuery(string query, Pais obj)
        {
            // A new Regex is built per call; group 1 holds the name, such as Clave in FLD[Clave],
            // though the name is recovered below by string replacement instead.
            Regex fldRegex = new Regex("FLD\\[([^\\]]+)\\]");
            MatchCollection matches = fldRegex.Matches(query);
            string toReplace = "";
            foreach (Match m in matches)
            {
                foreach (Capture c in m.Captures)
                {
                    toReplace = c.Value.Replace("FLD[", "").Replace("]", "");
                    PropertyInfo prop = obj.GetType().GetProperty(toReplace);
                    // The full token FLD[Clave] is passed alongside the bare name Clave and its
                    // PropertyInfo, and the returned string replaces query.
                    query = GeneralHelper.ReplaceFLD(query, toReplace, obj, prop, c.Value);
                }
            }
            return query;
        }
    }
}
