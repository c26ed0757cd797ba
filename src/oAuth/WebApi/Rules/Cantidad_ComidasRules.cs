/*
 * Hooks and a query-template filler for Cantidad_Comidas objects. All Before hooks return true and
 * all After hooks do nothing, whatever they are passed. ReplaceQuery turns each FLD[Name] token in
 * a query into a SQL literal taken from obj's property of that name. It does this through
 * GeneralHelper.ReplaceFLD, one token at a time.
 */
using System;
using System.Text.RegularExpressions;
using System.Reflection;
using oAuth.WebApi.Helpers;

namespace oAuth.WebApi.Rules
{
    public static class Cantidad_ComidasRules
    {
        public static bool EjecutarValidacionesBeforePost(Zalrimex.Core.Classes.Cantidad_Comidas.Cantidad_Comidas obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPost(Zalrimex.Core.Classes.Cantidad_Comidas.Cantidad_Comidas obj)
        {
        }
        public static bool EjecutarValidacionesBeforePut(Zalrimex.Core.Classes.Cantidad_Comidas.Cantidad_Comidas obj)
        {
            return true;
        }

        public static void EjecutarValidacionesAfterPut(Zalrimex.Core.Classes.Cantidad_Comidas.Cantidad_Comidas obj)
        {
        }

        public static bool EjecutarValidacionesBeforeDelete(Zalrimex.Core.Classes.Cantidad_Comidas.Cantidad_Comidas obj)
        {
            return true;
        }
        public static void EjecutarValidacionesAfterDelete(Zalrimex.Core.Classes.Cantidad_Comidas.Cantidad_Comidas obj)
        {
        }
        public static bool EjecutarValidacionesBeforeGet()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterGet(Zalrimex.Core.Classes.Cantidad_Comidas.Cantidad_Comidas obj)
        {
        }

        public static bool EjecutarValidacionesBeforeListSelAll()
        {
            return true;
        }

        public static void EjecutarValidacionesAfterListSelAll(Zalrimex.Core.Classes.Cantidad_Comidas.Cantidad_Comidas obj)
        {
        }

        /// <summary>
        /// For example, "Nombre = FLD[Nombre]" with the string value "a'b" becomes "Nombre =
        /// 'a''b'", and a null string becomes ''. A DateTime becomes eight quoted digits.
        /// </summary>
        public static string ReplaceQuery(string query, Zalrimex.Core.Classes.Cantidad_Comidas.Cantidad_Comidas obj)
        {
            // A name needs at least one character and no ']', so FLD[] and FLD[a]b] do not match
            // as a whole name.
            Regex re = new Regex(@"FLD\[([^\]]+)\]");
            MatchCollection Matches = re.Matches(query);
            string auxMatch = "";
            foreach (Match match in Matches)
            {
                // Match.Captures for the whole match has one entry, so there is one ReplaceFLD
                // call per token.
                foreach (Capture cap in match.Captures)
                {
                    auxMatch = cap.Value.Replace("FLD[", "").Replace("]", "");
                    // The lookup is case-sensitive. A name with no public property on obj leaves
                    // info null, and ReplaceFLD throws.
                    PropertyInfo info = obj.GetType().GetProperty(auxMatch);
                    query = GeneralHelper.ReplaceFLD(query, auxMatch, obj, info, cap.Value);
                }
            }
            return query;

        }
    }
}
