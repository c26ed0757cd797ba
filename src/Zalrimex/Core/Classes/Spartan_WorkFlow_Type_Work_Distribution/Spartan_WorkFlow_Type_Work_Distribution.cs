/*
 * Defines a record keyed by a short Type_of_Work_DistributionId, so key values top out at 32767,
 * plus a paging model that holds a list of them together with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Type_Work_Distribution
{
    public class Spartan_WorkFlow_Type_Work_Distribution
    {
        [Key]
        public short Type_of_Work_DistributionId { get; set; }
    }

    public class Spartan_WorkFlow_Type_Work_DistributionPagingModel
    {
        public List<Spartan_WorkFlow_Type_Work_Distribution> Spartan_WorkFlow_Type_Work_Distributions { get; set; }
        public int RowCount { get; set; }
    }
}
