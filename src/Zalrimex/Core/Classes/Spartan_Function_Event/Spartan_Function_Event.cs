/*
 * Defines a record identified solely by a short Function_Event_Id marked [Key], and a wrapper
 * carrying a list of those records plus a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Function_Event
{
    public class Spartan_Function_Event
    {
        [Key]
        public short Function_Event_Id { get; set; }
    }

    public class Spartan_Function_EventPagingModel
    {
        public List<Spartan_Function_Event> Spartan_Function_Events { get; set; }
        public int RowCount { get; set; }
    }
}
