/*
 * Supplies extension points before and after each post, put, delete, get and list operation, and a
 * query rewriting helper. All Before methods return true and all After methods are empty, so they
 * never reject or modify anything as written. ReplaceQuery walks FLD[...] tokens found in the
 * original query. It fetches the same-named property by reflection and chains
 * GeneralHelper.ReplaceFLD so each substitution builds on the last.
 */
using System.Net.Http;
using System.Web;
using System.Web.Http;

using Zalrimex.Core.Classes.Tipo_Paciente;
using Zalrimex.Core.Classes.Spartan_User;
using System.Text.RegularExpressions;
using System.Reflection;
using oAuth.WebApi.Helpers;

namespace oAuth.WebApi.Rules
{
    public static class Tipo_PacienteRules
    {
        #region Validations

        public static bool EjecutarValidacionesBeforePost(Tipo_Paciente obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Tipo_Paciente obj)
        {

        }

        /// <summary>
        /// Returns true for any object, so updates are never blocked here.
        /// </summary>
        public static bool EjecutarValidacionesBeforePut(Tipo_Paciente obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Tipo_Paciente obj)
        {

        }

        public static bool EjecutarValidacionesBeforeDelete(Tipo_Paciente obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterDelete(Tipo_Paciente obj)
        {

        }
        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Tipo_Paciente obj)
        {

        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Tipo_Paciente obj)
        {

        }

        public static string ReplaceQuery(string query, Tipo_Paciente obj)
        {
            // A token is FLD[, one or more non-] characters, then ].
            Regex rgx = new Regex("FLD\\[([^\\]]+)\\]");

            MatchCollection matches = rgx.Matches(query);

            string fieldName = "";

            foreach (var matche in matches)
            {
                // A match has one capture, so this runs once per token.
                foreach (Capture capture in ((Match)matche).Captures)
                {
                    // For FLD[Code] this yields Code, the name looked up next.
                    fieldName = capture.Value.Replace("FLD[", "").Replace("]", "");
                    // Uses the object's runtime type, so properties declared on a derived type are
                    // found too; an unknown name gives null.
                    PropertyInfo prop = obj.GetType().GetProperty(fieldName);
                    query = GeneralHelper.ReplaceFLD(query, fieldName, obj, prop, capture.Value);
                }

            }

            return query;
        }
        #endregion Validations
    }
}
