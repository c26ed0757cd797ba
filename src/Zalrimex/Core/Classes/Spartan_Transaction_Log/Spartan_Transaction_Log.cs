/*
 * Defines a record identified only by an int [Key] Transaction_Log_Id, plus a wrapper holding a
 * list of them with a separate int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Transaction_Log
{
    public class Spartan_Transaction_Log
    {
        [Key]
        public int Transaction_Log_Id { get; set; }
    }

    public class Spartan_Transaction_LogPagingModel
    {
        public List<Spartan_Transaction_Log> Spartan_Transaction_Logs { get; set; }
        public int RowCount { get; set; }
    }
}
