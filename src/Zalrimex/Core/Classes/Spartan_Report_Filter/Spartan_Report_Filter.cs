/*
 * Defines a record identified solely by an int [Key] ReportFilterId, and a wrapper pairing a list
 * of them with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Filter
{
    public class Spartan_Report_Filter
    {
        [Key]
        public int ReportFilterId { get; set; }
    }

    public class Spartan_Report_FilterPagingModel
    {
        public List<Spartan_Report_Filter> Spartan_Report_Filters { get; set; }
        public int RowCount { get; set; }
    }
}
