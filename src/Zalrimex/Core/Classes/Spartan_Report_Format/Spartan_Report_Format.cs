/*
 * Defines a record with an int [Key] FormatId as its only property, plus a wrapper holding a list
 * of them and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Format
{
    public class Spartan_Report_Format
    {
        [Key]
        public int FormatId { get; set; }
    }

    public class Spartan_Report_FormatPagingModel
    {
        public List<Spartan_Report_Format> Spartan_Report_Formats { get; set; }
        public int RowCount { get; set; }
    }
}
