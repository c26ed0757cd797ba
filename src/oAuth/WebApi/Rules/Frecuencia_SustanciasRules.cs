/*
 * Groups the stage hooks for Frecuencia_Sustancias records with a routine that fills FLD[...]
 * placeholders in a query. The five Before hooks return true and the five After hooks do nothing,
 * so as written they neither block nor modify anything. ReplaceQuery resolves each placeholder
 * name to a property of the record's runtime type. It then lets GeneralHelper.ReplaceFLD rewrite
 * the query, one placeholder at a time.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Frecuencia_Sustancias;
using System;
using System.Reflection;
using System.Web;
using System.Text.RegularExpressions;

namespace oAuth.WebApi.Rules
{
    public static class Frecuencia_SustanciasRules
    {
        public static bool EjecutarValidacionesBeforePost(Frecuencia_Sustancias obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Frecuencia_Sustancias obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Frecuencia_Sustancias obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Frecuencia_Sustancias obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Frecuencia_Sustancias obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Frecuencia_Sustancias obj)
        {

        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Frecuencia_Sustancias obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Frecuencia_Sustancias obj)
        {

        }

        public static string ReplaceQuery(string query, Frecuencia_Sustancias obj)
        {
            Regex fldRegex = new Regex("FLD\\[([^\\]]+)\\]");
            // Matches are gathered once from the incoming query, so text that ReplaceFLD writes
            // into later versions of query is never scanned for further tokens.
            MatchCollection matches = fldRegex.Matches(query);
            string toReplace = "";
            foreach (Match m in matches)
            {
                // A Match's own Captures holds one capture equal to the whole match, so this loop
                // runs once per token, with c.Value such as FLD[Nombre].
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
