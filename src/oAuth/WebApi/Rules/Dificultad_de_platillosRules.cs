/*
 * Validation hooks and query-token substitution for Dificultad_de_platillos. The Before* hooks
 * accept everything by returning true, and the After* hooks have empty bodies. ReplaceQuery walks
 * the FLD[name] tokens of a query and strips the wrapper to get a property name. It fetches that
 * property's PropertyInfo from the object's runtime type and lets GeneralHelper.ReplaceFLD rewrite
 * the query, one token at a time.
 */
using System;
using System.Text.RegularExpressions;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Dificultad_de_platillos;

namespace oAuth.WebApi.Rules
{
    public static class Dificultad_de_platillosRules
    {

        public static bool EjecutarValidacionesBeforePost(Dificultad_de_platillos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Dificultad_de_platillos obj)
        {
        }

        public static bool EjecutarValidacionesBeforePut(Dificultad_de_platillos obj)
        {
            return true;
        }


        public static void EjecutarValidacionesAfterPut(Dificultad_de_platillos obj)
        {
        }
        

        public static bool EjecutarValidacionesBeforeDelete(Dificultad_de_platillos obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Dificultad_de_platillos obj)
        {
        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Dificultad_de_platillos obj)
        {
        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Dificultad_de_platillos obj)
        {
        }




        public static string ReplaceQuery(string query, Dificultad_de_platillos obj)
        {
            var r = new Regex("FLD\\[([^\\]]+)\\]");
            var n = r.Matches(query);
            var fld = "";
            foreach (Match m in n)
            {
                foreach (var capt in m.Captures)
                {
                    // Example: removing "FLD[" and "]" turns the token "FLD[Codigo]" into the name
                    // "Codigo".
                    fld = capt.ToString().Replace("FLD[", "").Replace("]", "");

                    // GetProperty returns null when no public property matches the name, and that
                    // null is passed on as is.
                    var pi = obj.GetType().GetProperty(fld);
                    query = GeneralHelper.ReplaceFLD(query, fld, obj, pi, capt.ToString());
                }
            }
            return query;

        }

    }
}
