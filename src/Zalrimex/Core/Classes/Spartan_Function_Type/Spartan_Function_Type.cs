/*
 * Defines a record with a short [Key] Function_Type_Id as its only data, and a wrapper pairing a
 * list of them with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Function_Type
{
    public class Spartan_Function_Type
    {
        [Key]
        public short Function_Type_Id { get; set; }
    }

    public class Spartan_Function_TypePagingModel
    {
        public List<Spartan_Function_Type> Spartan_Function_Types { get; set; }
        public int RowCount { get; set; }
    }
}
