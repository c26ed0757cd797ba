/*
 * Defines a record keyed by an int DesignDetailId, a name unrelated to the class name, plus a
 * wrapper listing these records with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Fields_Detail
{
    public class Spartan_Report_Fields_Detail
    {
        [Key]
        public int DesignDetailId { get; set; }
    }

    public class Spartan_Report_Fields_DetailPagingModel
    {
        public List<Spartan_Report_Fields_Detail> Spartan_Report_Fields_Details { get; set; }
        public int RowCount { get; set; }
    }
}
