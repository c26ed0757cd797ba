/*
 * Defines the before and after hooks for Medicos records on post, put, delete, get and list, and a
 * function that substitutes FLD[Name] markers in a query. The Before hooks report success with no
 * checks, and the After hooks are empty. ReplaceQuery extracts each marker's name, looks up that
 * property on the record's type, and feeds the query, name, record, property and marker to
 * GeneralHelper.ReplaceFLD, keeping the returned text.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Medicos;
using System;
using System.Reflection;
using System.Web;
using System.Text.RegularExpressions;

namespace oAuth.WebApi.Rules
{
    public static class MedicosRules
    {
        public static bool EjecutarValidacionesBeforePost(Medicos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Medicos obj)
        {

        }

        public static bool EjecutarValidacionesBeforePut(Medicos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Medicos obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Medicos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Medicos obj)
        {

        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Medicos obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Medicos obj)
        {

        }

        public static string ReplaceQuery(string query, Medicos obj)
        {
            Regex fldRegex = new Regex("FLD\\[([^\\]]+)\\]");
            MatchCollection matches = fldRegex.Matches(query);
            string toReplace = "";
            foreach (Match m in matches)
            {
                foreach (Capture c in m.Captures)
                {
                    toReplace = c.Value.Replace("FLD[", "").Replace("]", "");
                    PropertyInfo prop = obj.GetType().GetProperty(toReplace);
                    // Each call receives the current query and the full token text; a token
                    // written twice, as FLD[Id] ... FLD[Id], is matched twice and handed to
                    // ReplaceFLD twice.
                    query = GeneralHelper.ReplaceFLD(query, toReplace, obj, prop, c.Value);
                }
            }
            return query;
        }
    }
}
