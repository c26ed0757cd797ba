/*
 * Defines a record keyed solely by a short Method_Type_Function_Id, capped at 32767, and a wrapper
 * pairing a list of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Method_Type_Function
{
    public class Spartan_Method_Type_Function
    {
        [Key]
        public short Method_Type_Function_Id { get; set; }
    }

    public class Spartan_Method_Type_FunctionPagingModel
    {
        public List<Spartan_Method_Type_Function> Spartan_Method_Type_Functions { get; set; }
        public int RowCount { get; set; }
    }
}
