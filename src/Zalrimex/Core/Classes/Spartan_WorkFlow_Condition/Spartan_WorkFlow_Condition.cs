/*
 * Defines a record keyed by a short ConditionId, so key values stop at 32767, and a paging model
 * that holds a list of them beside RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Condition
{
    public class Spartan_WorkFlow_Condition
    {
        [Key]
        public short ConditionId { get; set; }
    }

    public class Spartan_WorkFlow_ConditionPagingModel
    {
        public List<Spartan_WorkFlow_Condition> Spartan_WorkFlow_Conditions { get; set; }
        public int RowCount { get; set; }
    }
}
