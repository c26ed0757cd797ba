/*
 * Defines a record keyed by a short StatusId, so no key can exceed 32767, and a paging model that
 * carries a list of these records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Phase_Status
{
    public class Spartan_WorkFlow_Phase_Status
    {
        [Key]
        public short StatusId { get; set; }
    }

    public class Spartan_WorkFlow_Phase_StatusPagingModel
    {
        public List<Spartan_WorkFlow_Phase_Status> Spartan_WorkFlow_Phase_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
