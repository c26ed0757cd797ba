/*
 * Collects the lifecycle hooks for Objetivos records and the routine that expands FLD[Name]
 * markers in a query. Every Before hook returns true and every After hook is a no-op, so they
 * currently leave requests and records untouched. ReplaceQuery pairs each marker with the record
 * property of the same name, found by reflection. It passes each pair to GeneralHelper.ReplaceFLD,
 * chaining the rewritten query from one marker to the next.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Objetivos;
using System;
using System.Reflection;
using System.Web;
using System.Text.RegularExpressions;

namespace oAuth.WebApi.Rules
{
    public static class ObjetivosRules
    {
        public static bool EjecutarValidacionesBeforePost(Objetivos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Objetivos obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Objetivos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Objetivos obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Objetivos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Objetivos obj)
        {

        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Objetivos obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Objetivos obj)
        {

        }

        public static string ReplaceQuery(string query, Objetivos obj)
        {
            Regex fldRegex = new Regex("FLD\\[([^\\]]+)\\]");
            MatchCollection matches = fldRegex.Matches(query);
            string toReplace = "";
            foreach (Match m in matches)
            {
                foreach (Capture c in m.Captures)
                {
                    toReplace = c.Value.Replace("FLD[", "").Replace("]", "");
                    // With at least one token, a null obj makes GetType throw
                    // NullReferenceException; with no tokens, obj is never touched and the query
                    // returns unchanged.
                    PropertyInfo prop = obj.GetType().GetProperty(toReplace);
                    query = GeneralHelper.ReplaceFLD(query, toReplace, obj, prop, c.Value);
                }
            }
            return query;
        }
    }
}
