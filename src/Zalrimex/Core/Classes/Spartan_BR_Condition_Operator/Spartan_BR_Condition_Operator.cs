/*
 * Declares only a ConditionOperatorId key typed as short, limiting ids to -32768 through 32767,
 * plus a paging model holding a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Condition_Operator
{
    public class Spartan_BR_Condition_Operator
    {
        [Key]
        public short ConditionOperatorId { get; set; }
    }

    public class Spartan_BR_Condition_OperatorPagingModel
    {
        public List<Spartan_BR_Condition_Operator> Spartan_BR_Condition_Operators { get; set; }
        public int RowCount { get; set; }
    }
}
