/*
 * Defines a record keyed by an int ReportId alone, and a wrapper bundling a list of them with a
 * RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report
{
    public class Spartan_Report
    {
        [Key]
        public int ReportId { get; set; }
    }

    public class Spartan_ReportPagingModel
    {
        public List<Spartan_Report> Spartan_Reports { get; set; }
        public int RowCount { get; set; }
    }
}
