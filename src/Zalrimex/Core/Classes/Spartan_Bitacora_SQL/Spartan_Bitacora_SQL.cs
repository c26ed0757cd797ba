/*
 * A log row keyed by Folio recording an object id and key value, an SQL type, a stored procedure
 * name, a JSON text, a success flag with error text, a user and a nullable date. A paging model
 * wraps a list with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Bitacora_SQL
{
    public class Spartan_Bitacora_SQL
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// Object_Id, Key_Value and Success are not nullable, so a row built without them reads as
        /// 0, 0 and false.
        /// </summary>
        public int Object_Id { get; set; }
        public int Key_Value { get; set; }
        public string Type_Sql { get; set; }
        public string Stored_Procedure { get; set; }
        public string Json { get; set; }
        public bool Success { get; set; }
        public string Error { get; set; }
        public string Usuario { get; set; }
        public DateTime? Fecha { get; set; }
    }

    public class Spartan_Bitacora_SQLPagingModel
    {
        public List<Spartan_Bitacora_SQL> Spartan_Bitacora_SQLs { get; set; }
        public int RowCount { get; set; }
    }
}
