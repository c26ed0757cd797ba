/*
 * Defines a record identified by its int Information_by_StateId key alone, and a paging model that
 * bundles a list of these records with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Information_by_State
{
    public class Spartan_WorkFlow_Information_by_State
    {
        [Key]
        public int Information_by_StateId { get; set; }
    }

    public class Spartan_WorkFlow_Information_by_StatePagingModel
    {
        public List<Spartan_WorkFlow_Information_by_State> Spartan_WorkFlow_Information_by_States { get; set; }
        public int RowCount { get; set; }
    }
}
