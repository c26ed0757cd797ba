/*
 * Holds just a StatusId key typed as short, limiting ids to -32768 through 32767, plus a paging
 * model with a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Status
{
    public class Spartan_BR_Status
    {
        [Key]
        public short StatusId { get; set; }
    }

    public class Spartan_BR_StatusPagingModel
    {
        public List<Spartan_BR_Status> Spartan_BR_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
