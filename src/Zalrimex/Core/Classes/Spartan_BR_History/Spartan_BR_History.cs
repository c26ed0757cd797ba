/*
 * Only an integer Key_History primary key is declared, with a paging model holding a list of these
 * rows and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_History
{
    public class Spartan_BR_History
    {
        [Key]
        public int Key_History { get; set; }
    }

    public class Spartan_BR_HistoryPagingModel
    {
        public List<Spartan_BR_History> Spartan_BR_Historys { get; set; }
        public int RowCount { get; set; }
    }
}
