/*
 * Declares only an integer Key_Type_History primary key and no other fields, plus a paging model
 * that pairs a list of rows with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Type_History
{
    public class Spartan_BR_Type_History
    {
        [Key]
        public int Key_Type_History { get; set; }
    }

    public class Spartan_BR_Type_HistoryPagingModel
    {
        public List<Spartan_BR_Type_History> Spartan_BR_Type_Historys { get; set; }
        public int RowCount { get; set; }
    }
}
