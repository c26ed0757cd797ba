/*
 * Hook points for Detalle_Examenes_Laboratorio operations, plus a filler for query templates.
 * Every Before* method returns true without reading its argument, and every After* method is
 * empty. ReplaceQuery finds the FLD[...] tokens in a query and resolves each name to a public
 * property of the object by reflection. It passes both to GeneralHelper.ReplaceFLD and feeds each
 * returned string into the next call.
 */
using System;
using System.Text.RegularExpressions;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Detalle_Examenes_Laboratorio;

namespace oAuth.WebApi.Rules
{
    public static class Detalle_Examenes_LaboratorioRules
    {

        /// <summary>
        /// Returns true for any obj, null included, because the argument is never read.
        /// </summary>
        public static bool EjecutarValidacionesBeforePost(Detalle_Examenes_Laboratorio obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Detalle_Examenes_Laboratorio obj)
        {
        }

        public static bool EjecutarValidacionesBeforePut(Detalle_Examenes_Laboratorio obj)
        {
            return true;
        }


        public static void EjecutarValidacionesAfterPut(Detalle_Examenes_Laboratorio obj)
        {
        }
        

        public static bool EjecutarValidacionesBeforeDelete(Detalle_Examenes_Laboratorio obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Detalle_Examenes_Laboratorio obj)
        {
        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Detalle_Examenes_Laboratorio obj)
        {
        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Detalle_Examenes_Laboratorio obj)
        {
        }




        public static string ReplaceQuery(string query, Detalle_Examenes_Laboratorio obj)
        {
            // The group needs one or more characters other than ], so "FLD[]" is left untouched. A
            // token that appears twice gives two separate matches, and each is handled on its own.
            var r = new Regex("FLD\\[([^\\]]+)\\]");
            var n = r.Matches(query);
            var fld = "";
            foreach (Match m in n)
            {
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
