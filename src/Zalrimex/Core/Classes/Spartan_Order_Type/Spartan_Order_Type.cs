/*
 * Defines a record whose sole member is a short [Key] Order_Type_Id, and a wrapper pairing a list
 * of them with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Order_Type
{
    public class Spartan_Order_Type
    {
        [Key]
        public short Order_Type_Id { get; set; }
    }

    public class Spartan_Order_TypePagingModel
    {
        public List<Spartan_Order_Type> Spartan_Order_Types { get; set; }
        public int RowCount { get; set; }
    }
}
