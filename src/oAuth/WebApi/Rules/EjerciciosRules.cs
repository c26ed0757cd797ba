/*
 * Empty extension points and a FLD[...] placeholder resolver for Ejercicios. Each Before* method
 * returns true whatever the input, and each After* method does nothing. ReplaceQuery first
 * collects every FLD[...] match in the incoming query. For each one it reflects the named property
 * off obj and sets query to what GeneralHelper.ReplaceFLD returns, so later replacements see
 * earlier ones.
 */
using System;
using System.Text.RegularExpressions;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Ejercicios;

namespace oAuth.WebApi.Rules
{
    public static class EjerciciosRules
    {

        public static bool EjecutarValidacionesBeforePost(Ejercicios obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Ejercicios obj)
        {
        }

        public static bool EjecutarValidacionesBeforePut(Ejercicios obj)
        {
            return true;
        }


        public static void EjecutarValidacionesAfterPut(Ejercicios obj)
        {
        }
        

        public static bool EjecutarValidacionesBeforeDelete(Ejercicios obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Ejercicios obj)
        {
        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Ejercicios obj)
        {
        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Ejercicios obj)
        {
        }




        public static string ReplaceQuery(string query, Ejercicios obj)
        {
            var r = new Regex("FLD\\[([^\\]]+)\\]");
            // The matches come from the query as it was passed in; reassigning query below does
            // not change which tokens are visited.
            var n = r.Matches(query);
            var fld = "";
            foreach (Match m in n)
            {
                foreach (var capt in m.Captures)
                {
                    fld = capt.ToString().Replace("FLD[", "").Replace("]", "");

                    // With no tokens, obj is never touched, so a null obj throws only here, on the
                    // first token.
                    var pi = obj.GetType().GetProperty(fld);
                    query = GeneralHelper.ReplaceFLD(query, fld, obj, pi, capt.ToString());
                }
            }
            return query;

        }

    }
}
