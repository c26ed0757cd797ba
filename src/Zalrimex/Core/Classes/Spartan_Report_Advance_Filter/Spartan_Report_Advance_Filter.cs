/*
 * Defines a record whose only member is an int named Clave, marked [Key], plus a wrapper holding
 * such records alongside a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Advance_Filter
{
    public class Spartan_Report_Advance_Filter
    {
        [Key]
        public int Clave { get; set; }
    }

    public class Spartan_Report_Advance_FilterPagingModel
    {
        public List<Spartan_Report_Advance_Filter> Spartan_Report_Advance_Filters { get; set; }
        public int RowCount { get; set; }
    }
}
