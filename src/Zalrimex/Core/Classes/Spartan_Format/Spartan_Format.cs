/*
 * Keyed by FormatId, each row holds an Object_Name and a Format_Html text with no checks on
 * either, and a paging model pairs a list of formats with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Format
{
    public class Spartan_Format
    {
        [Key]
        public int FormatId { get; set; }
        public string Object_Name { get; set; }
        public string Format_Html { get; set; }
    }

    public class Spartan_FormatPagingModel
    {
        public List<Spartan_Format> Spartan_Formats { get; set; }
        public int RowCount { get; set; }
    }
}
