/*
 * Declares only an integer ModificationId primary key and no other fields, plus a paging model
 * that pairs a list of rows with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Modifications_Log
{
    public class Spartan_BR_Modifications_Log
    {
        [Key]
        public int ModificationId { get; set; }
    }

    public class Spartan_BR_Modifications_LogPagingModel
    {
        public List<Spartan_BR_Modifications_Log> Spartan_BR_Modifications_Logs { get; set; }
        public int RowCount { get; set; }
    }
}
