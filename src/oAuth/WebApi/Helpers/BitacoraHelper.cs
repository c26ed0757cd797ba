/*
 * Builds one log row for an insert, update or delete: the object and key, the stored procedure,
 * the JSON sent, success and error text, plus who did it and when.
 */
using System;
using System.Net.Http;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

namespace oAuth.WebApi.Helpers
{
    /// <summary>
    /// Arma el registro de bitácora (Spartan_Bitacora_SQL) de una operación sobre un objeto
    /// </summary>
    public static class BitacoraHelper
    {
        public enum TypeSql
        {
            INSERT,
            UPDATE,
            DELETE
        }

        public static Spartan_Bitacora_SQL GetBitacora(HttpRequestMessage request, int objectId, int objectKeyValue, TypeSql sqlStatement, string storedProcedureName, string jsonCadena, bool transactionSucceeded = true, string cadenaError = null)
        {
            // The principal comes from the request context, which BearerTokenHandler fills; with
            // no principal, Usuario stays null.
            var principal = request.GetRequestContext().Principal;
            // Type_Sql gets the enum member's name, so TypeSql.UPDATE stores "UPDATE"; Fecha is
            // the server's local time.
            return new Spartan_Bitacora_SQL
            {
                Object_Id = objectId,
                Key_Value = objectKeyValue,
                Type_Sql = sqlStatement.ToString(),
                Stored_Procedure = storedProcedureName,
                Json = jsonCadena,
                Success = transactionSucceeded,
                Error = cadenaError,
                Usuario = principal == null ? null : principal.Identity.Name,
                Fecha = DateTime.Now
            };
        }
    }
}
