/*
 * Defines a record keyed by a short StatusId and nothing else, and a wrapper holding a list of
 * them next to an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Status
{
    public class Spartan_Report_Status
    {
        [Key]
        public short StatusId { get; set; }
    }

    public class Spartan_Report_StatusPagingModel
    {
        public List<Spartan_Report_Status> Spartan_Report_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
