/*
 * Validation hooks and query-field substitution for Estatus_Paciente. The Before* hooks all return
 * true, and the After* hooks do nothing, so none of them alters obj or blocks an operation.
 * ReplaceQuery extracts every FLD[name] token from a query, reflects a PropertyInfo for that name
 * from the object's runtime type, and replaces the query with GeneralHelper.ReplaceFLD's result
 * after each token.
 */
using System;
using System.Text.RegularExpressions;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Estatus_Paciente;

namespace oAuth.WebApi.Rules
{
    public static class Estatus_PacienteRules
    {

        /// <summary>
        /// Yields true for every argument, including null.
        /// </summary>
        public static bool EjecutarValidacionesBeforePost(Estatus_Paciente obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Estatus_Paciente obj)
        {
        }

        public static bool EjecutarValidacionesBeforePut(Estatus_Paciente obj)
        {
            return true;
        }


        public static void EjecutarValidacionesAfterPut(Estatus_Paciente obj)
        {
        }
        

        public static bool EjecutarValidacionesBeforeDelete(Estatus_Paciente obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Estatus_Paciente obj)
        {
        }

        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Estatus_Paciente obj)
        {
        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Estatus_Paciente obj)
        {
        }




        public static string ReplaceQuery(string query, Estatus_Paciente obj)
        {
            var r = new Regex("FLD\\[([^\\]]+)\\]");
            var n = r.Matches(query);
            var fld = "";
            foreach (Match m in n)
            {
                foreach (var capt in m.Captures)
                {
                    fld = capt.ToString().Replace("FLD[", "").Replace("]", "");

                    // The lookup uses the runtime type of obj, is case-sensitive, and yields null
                    // when the name is not a public property.
                    var pi = obj.GetType().GetProperty(fld);
                    query = GeneralHelper.ReplaceFLD(query, fld, obj, pi, capt.ToString());
                }
            }
            return query;

        }

    }
}
