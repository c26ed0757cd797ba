/*
 * Defines a record keyed only by the int Condition_OperatorId, plus a paging model in which a list
 * of these records travels with an int RowCount set separately from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Condition_Operator
{
    public class Spartan_WorkFlow_Condition_Operator
    {
        [Key]
        public int Condition_OperatorId { get; set; }
    }

    public class Spartan_WorkFlow_Condition_OperatorPagingModel
    {
        public List<Spartan_WorkFlow_Condition_Operator> Spartan_WorkFlow_Condition_Operators { get; set; }
        public int RowCount { get; set; }
    }
}
