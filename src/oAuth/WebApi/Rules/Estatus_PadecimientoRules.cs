/*
 * Hook methods and FLD-token replacement for Estatus_Padecimiento. Pre-operation hooks return true
 * without inspecting anything, and post-operation hooks are no-ops. ReplaceQuery matches FLD[name]
 * placeholders in the supplied query and derives each name by removing the "FLD[" prefix and the
 * closing bracket. It reflects the matching property and lets GeneralHelper.ReplaceFLD produce the
 * next version of the query.
 */
using System;
using System.Text.RegularExpressions;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Estatus_Padecimiento;

namespace oAuth.WebApi.Rules
{
    public static class Estatus_PadecimientoRules
    {

        public static bool EjecutarValidacionesBeforePost(Estatus_Padecimiento obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Estatus_Padecimiento obj)
        {
        }

        public static bool EjecutarValidacionesBeforePut(Estatus_Padecimiento obj)
        {
            return true;
        }


        public static void EjecutarValidacionesAfterPut(Estatus_Padecimiento obj)
        {
        }
        

        public static bool EjecutarValidacionesBeforeDelete(Estatus_Padecimiento obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Estatus_Padecimiento obj)
        {
        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Estatus_Padecimiento obj)
        {
        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Estatus_Padecimiento obj)
        {
        }




        public static string ReplaceQuery(string query, Estatus_Padecimiento obj)
        {
            // Compiled for each call; a name is one or more characters up to the first ], so
            // "FLD[a]b]" matches only "FLD[a]".
            var r = new Regex("FLD\\[([^\\]]+)\\]");
            var n = r.Matches(query);
            var fld = "";
            foreach (Match m in n)
            {
                foreach (var capt in m.Captures)
                {
                    fld = capt.ToString().Replace("FLD[", "").Replace("]", "");

                    var pi = obj.GetType().GetProperty(fld);
                    // The result replaces query, so each token's substitution is applied on top of
                    // the earlier ones.
                    query = GeneralHelper.ReplaceFLD(query, fld, obj, pi, capt.ToString());
                }
            }
            return query;

        }

    }
}
