/*
 * Defines a record keyed only by an int FunctionId, and a wrapper carrying a list of these records
 * beside a separate int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Function
{
    public class Spartan_Report_Function
    {
        [Key]
        public int FunctionId { get; set; }
    }

    public class Spartan_Report_FunctionPagingModel
    {
        public List<Spartan_Report_Function> Spartan_Report_Functions { get; set; }
        public int RowCount { get; set; }
    }
}
