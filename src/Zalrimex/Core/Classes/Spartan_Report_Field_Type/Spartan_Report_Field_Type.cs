/*
 * Defines a record keyed by a short FieldTypeId, limited to 32767, and a wrapper carrying a list
 * of them with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Field_Type
{
    public class Spartan_Report_Field_Type
    {
        [Key]
        public short FieldTypeId { get; set; }
    }

    public class Spartan_Report_Field_TypePagingModel
    {
        public List<Spartan_Report_Field_Type> Spartan_Report_Field_Types { get; set; }
        public int RowCount { get; set; }
    }
}
