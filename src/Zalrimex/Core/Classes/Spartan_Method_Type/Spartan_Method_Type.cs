/*
 * Defines a record holding nothing but a short [Key] Method_Type_Id, and a wrapper carrying a list
 * of them plus an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Method_Type
{
    public class Spartan_Method_Type
    {
        [Key]
        public short Method_Type_Id { get; set; }
    }

    public class Spartan_Method_TypePagingModel
    {
        public List<Spartan_Method_Type> Spartan_Method_Types { get; set; }
        public int RowCount { get; set; }
    }
}
