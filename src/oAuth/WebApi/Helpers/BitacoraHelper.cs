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

        public static Spartan_Bitacora_SQL GetBitacora(HttpRequestMessage request, int objectId, int id, TypeSql typeSql, string procedure, string json, bool ok = true, string error = null)
        {
            var principal = request.GetRequestContext().Principal;
            return new Spartan_Bitacora_SQL
            {
                Object_Id = objectId,
                Key_Value = id,
                Type_Sql = typeSql.ToString(),
                Stored_Procedure = procedure,
                Json = json,
                Success = ok,
                Error = error,
                Usuario = principal == null ? null : principal.Identity.Name,
                Fecha = DateTime.Now
            };
        }
    }
}
