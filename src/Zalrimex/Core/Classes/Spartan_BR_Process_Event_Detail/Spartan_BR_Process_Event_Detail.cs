/*
 * Holds only an integer ProcessEventDetailId primary key and no other fields, plus a paging model
 * that pairs a list of these rows with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Process_Event_Detail
{
    public class Spartan_BR_Process_Event_Detail
    {
        [Key]
        public int ProcessEventDetailId { get; set; }
    }

    public class Spartan_BR_Process_Event_DetailPagingModel
    {
        public List<Spartan_BR_Process_Event_Detail> Spartan_BR_Process_Event_Details { get; set; }
        public int RowCount { get; set; }
    }
}
