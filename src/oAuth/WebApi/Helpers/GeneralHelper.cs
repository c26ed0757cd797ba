/*
 * Helpers that turn FLD[...] placeholders into SQL literal text and run a query for a single text
 * value. The Rules classes' ReplaceQuery methods call ReplaceFLD once per placeholder, and each
 * call returns a new query string. EvaluaQuery runs any query text against the DefaultConnection
 * database.
 */
using System;
using System.Web;
using System.Reflection;
using System.Data.SqlClient;
using System.Configuration;
using System.Globalization;

namespace oAuth.WebApi.Helpers
{
    public static class GeneralHelper
    {
        /// <summary>
        /// Only string, int, bool and DateTime properties are replaced, and the type must match
        /// exactly, so an int? or decimal property leaves the placeholder unchanged. String.Replace
        /// swaps every occurrence of capture at once.
        /// </summary>
        public static string ReplaceFLD(string query,string auxMatch, object obj, PropertyInfo info, string capture)
        {
            if (info.PropertyType == typeof(string))
            {
                string tmpValue =(string) obj.GetType().GetProperty(auxMatch).GetValue(obj, null);
                // Null becomes '' and each quote is doubled, so it's becomes 'it''s'.
                query = query.Replace(capture,"'"+(tmpValue ?? "").Replace("'", "''")+"'");
            }
            if (info.PropertyType == typeof(int))
            {
                int tmpValue = (int)obj.GetType().GetProperty(auxMatch).GetValue(obj, null);
                query = query.Replace(capture, tmpValue.ToString());
            }
            if (info.PropertyType == typeof(bool))
            {
                bool tmpValue = (bool)obj.GetType().GetProperty(auxMatch).GetValue(obj, null);
                query = query.Replace(capture, tmpValue?"1":"0");
            }
            if (info.PropertyType == typeof(DateTime))
            {
                DateTime tmpValue = (DateTime)obj.GetType().GetProperty(auxMatch).GetValue(obj, null);
                // The time of day is dropped: the value becomes eight quoted digits, year then
                // month then day.
                query = query.Replace(capture, "'"+tmpValue.ToString("yyyyMMdd", CultureInfo.InvariantCulture)+"'");
            }
            return query;
        }

        /// <summary>
        /// Returns column 0 of the last row read, as text. No rows gives "", as does a database
        /// null. The reader is closed in finally and the connection is disposed by using.
        /// </summary>
        public static string EvaluaQuery(string query)
        {
            string valor = "";
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(query, con);
                con.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                try
                {
                    while (rdr.Read())
                    {
                        valor = rdr[0].ToString();
                    }

                }
                finally
                {
                    rdr.Close();
                }
            }
            return valor;
        }

        public static void SendEmail(string subject, string to, string body)
        {

        }
    }
}
