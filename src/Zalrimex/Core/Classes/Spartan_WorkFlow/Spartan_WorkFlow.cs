/*
 * Defines a record whose only member is its int WorkFlowId key, plus a paging model that pairs a
 * list of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow
{
    public class Spartan_WorkFlow
    {
        [Key]
        public int WorkFlowId { get; set; }
    }

    public class Spartan_WorkFlowPagingModel
    {
        public List<Spartan_WorkFlow> Spartan_WorkFlows { get; set; }
        public int RowCount { get; set; }
    }
}
