/*
 * Provides Ingredientes hooks for post, put, delete, get and list operations, plus placeholder
 * substitution in query text. The Before hooks return true unconditionally and the After hooks are
 * empty. ReplaceQuery walks the FLD[Name] tokens from left to right and strips the wrapper to get
 * Name. It fetches the matching PropertyInfo from the record's type and lets
 * GeneralHelper.ReplaceFLD produce the next version of the query.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Ingredientes;
using System;
using System.Reflection;
using System.Web;
using System.Text.RegularExpressions;

namespace oAuth.WebApi.Rules
{
    public static class IngredientesRules
    {
        public static bool EjecutarValidacionesBeforePost(Ingredientes obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Ingredientes obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Ingredientes obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Ingredientes obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Ingredientes obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Ingredientes obj)
        {

        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Ingredientes obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Ingredientes obj)
        {

        }

        public static string ReplaceQuery(string query, Ingredientes obj)
        {
            Regex fldRegex = new Regex("FLD\\[([^\\]]+)\\]");
            MatchCollection matches = fldRegex.Matches(query);
            string toReplace = "";
            foreach (Match m in matches)
            {
                foreach (Capture c in m.Captures)
                {
                    // Removes the wrapper from the token, so FLD[Nombre] becomes Nombre; the name
                    // holds no ] because the pattern excludes it.
                    toReplace = c.Value.Replace("FLD[", "").Replace("]", "");
                    // GetProperty with only a name is case-sensitive and yields null when no
                    // public property of that exact name exists; that null is passed on as is.
                    PropertyInfo prop = obj.GetType().GetProperty(toReplace);
                    query = GeneralHelper.ReplaceFLD(query, toReplace, obj, prop, c.Value);
                }
            }
            return query;
        }
    }
}
