/*
 * Defines a record whose sole member is an int [Key] OrderTypeId, plus a wrapper bundling a list
 * of them with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Order_Type
{
    public class Spartan_Report_Order_Type
    {
        [Key]
        public int OrderTypeId { get; set; }
    }

    public class Spartan_Report_Order_TypePagingModel
    {
        public List<Spartan_Report_Order_Type> Spartan_Report_Order_Types { get; set; }
        public int RowCount { get; set; }
    }
}
