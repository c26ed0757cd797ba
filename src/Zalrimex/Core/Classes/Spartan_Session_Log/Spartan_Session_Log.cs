/*
 * Defines a record keyed by an int Session_Log_Id, its only member, and a wrapper pairing a list
 * of them with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Session_Log
{
    public class Spartan_Session_Log
    {
        [Key]
        public int Session_Log_Id { get; set; }
    }

    public class Spartan_Session_LogPagingModel
    {
        public List<Spartan_Session_Log> Spartan_Session_Logs { get; set; }
        public int RowCount { get; set; }
    }
}
