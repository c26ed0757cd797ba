/*
 * Lifecycle hooks and placeholder expansion for Estado_de_Animo. The hooks that run before post,
 * put, delete, get and list-all always return true, and the hooks that run after them contain no
 * code. ReplaceQuery locates FLD[name] placeholders in a query and looks up a same-named public
 * property on the object. It hands each placeholder to GeneralHelper.ReplaceFLD, chaining the
 * rewritten query from one call into the next.
 */
using System;
using System.Text.RegularExpressions;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Estado_de_Animo;

namespace oAuth.WebApi.Rules
{
    public static class Estado_de_AnimoRules
    {

        public static bool EjecutarValidacionesBeforePost(Estado_de_Animo obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Estado_de_Animo obj)
        {
        }

        public static bool EjecutarValidacionesBeforePut(Estado_de_Animo obj)
        {
            return true;
        }


        public static void EjecutarValidacionesAfterPut(Estado_de_Animo obj)
        {
        }
        

        public static bool EjecutarValidacionesBeforeDelete(Estado_de_Animo obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Estado_de_Animo obj)
        {
        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Estado_de_Animo obj)
        {
        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Estado_de_Animo obj)
        {
        }




        public static string ReplaceQuery(string query, Estado_de_Animo obj)
        {
            // Example: "a=FLD[X] and b=FLD[X]" gives two matches, so ReplaceFLD is called twice
            // with the same name and token.
            var r = new Regex("FLD\\[([^\\]]+)\\]");
            var n = r.Matches(query);
            var fld = "";
            foreach (Match m in n)
            {
                foreach (var capt in m.Captures)
                {
                    // The name cannot contain ], so the token holds exactly one ], and stripping
                    // "FLD[" and "]" leaves only the name.
                    fld = capt.ToString().Replace("FLD[", "").Replace("]", "");

                    var pi = obj.GetType().GetProperty(fld);
                    query = GeneralHelper.ReplaceFLD(query, fld, obj, pi, capt.ToString());
                }
            }
            return query;

        }

    }
}
