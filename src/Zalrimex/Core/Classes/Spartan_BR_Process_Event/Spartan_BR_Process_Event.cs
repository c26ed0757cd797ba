/*
 * Declares only a ProcessEventId key typed as short, so ids must fit -32768 to 32767, plus a
 * paging model with a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Process_Event
{
    public class Spartan_BR_Process_Event
    {
        [Key]
        public short ProcessEventId { get; set; }
    }

    public class Spartan_BR_Process_EventPagingModel
    {
        public List<Spartan_BR_Process_Event> Spartan_BR_Process_Events { get; set; }
        public int RowCount { get; set; }
    }
}
