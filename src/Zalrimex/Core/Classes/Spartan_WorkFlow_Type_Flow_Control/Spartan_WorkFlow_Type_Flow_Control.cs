/*
 * Defines a record keyed by a short Type_Flow_ControlId, so key values top out at 32767, and a
 * paging model that pairs a list of these records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Type_Flow_Control
{
    public class Spartan_WorkFlow_Type_Flow_Control
    {
        [Key]
        public short Type_Flow_ControlId { get; set; }
    }

    public class Spartan_WorkFlow_Type_Flow_ControlPagingModel
    {
        public List<Spartan_WorkFlow_Type_Flow_Control> Spartan_WorkFlow_Type_Flow_Controls { get; set; }
        public int RowCount { get; set; }
    }
}
