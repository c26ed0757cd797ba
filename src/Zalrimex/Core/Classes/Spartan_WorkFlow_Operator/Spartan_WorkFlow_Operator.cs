/*
 * Defines a record keyed by a short OperatorId, with a 32767 ceiling on key values, and a paging
 * model holding a list of them and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Operator
{
    public class Spartan_WorkFlow_Operator
    {
        [Key]
        public short OperatorId { get; set; }
    }

    public class Spartan_WorkFlow_OperatorPagingModel
    {
        public List<Spartan_WorkFlow_Operator> Spartan_WorkFlow_Operators { get; set; }
        public int RowCount { get; set; }
    }
}
