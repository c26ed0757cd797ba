/*
 * Validation hooks and template substitution for Enfermedades records. The pre-operation hooks for
 * post, put, delete, get and list-all return true unconditionally, and the post-operation hooks
 * are empty. ReplaceQuery turns each FLD[name] token of the query into a call to
 * GeneralHelper.ReplaceFLD. Each call gets the name, the object, the reflected PropertyInfo and
 * the raw token text.
 */
using System;
using System.Text.RegularExpressions;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Enfermedades;

namespace oAuth.WebApi.Rules
{
    public static class EnfermedadesRules
    {

        public static bool EjecutarValidacionesBeforePost(Enfermedades obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Enfermedades obj)
        {
        }

        public static bool EjecutarValidacionesBeforePut(Enfermedades obj)
        {
            return true;
        }


        public static void EjecutarValidacionesAfterPut(Enfermedades obj)
        {
        }
        

        public static bool EjecutarValidacionesBeforeDelete(Enfermedades obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Enfermedades obj)
        {
        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Enfermedades obj)
        {
        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Enfermedades obj)
        {
        }




        public static string ReplaceQuery(string query, Enfermedades obj)
        {
            // A null query makes Matches throw ArgumentNullException.
            var r = new Regex("FLD\\[([^\\]]+)\\]");
            var n = r.Matches(query);
            var fld = "";
            foreach (Match m in n)
            {
                // A Match's Captures holds only the match itself, so this inner loop runs once per
                // token, and capt is the whole "FLD[...]" text.
                foreach (var capt in m.Captures)
                {
                    fld = capt.ToString().Replace("FLD[", "").Replace("]", "");

                    var pi = obj.GetType().GetProperty(fld);
                    query = GeneralHelper.ReplaceFLD(query, fld, obj, pi, capt.ToString());
                }
            }
            return query;

        }

    }
}
