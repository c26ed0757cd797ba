/*
 * Declares only an integer primary key named Format and no other fields, plus a paging model that
 * pairs a list of these rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Format_Configuration
{
    public class Spartan_Format_Configuration
    {
        [Key]
        public int Format { get; set; }
    }

    public class Spartan_Format_ConfigurationPagingModel
    {
        public List<Spartan_Format_Configuration> Spartan_Format_Configurations { get; set; }
        public int RowCount { get; set; }
    }
}
