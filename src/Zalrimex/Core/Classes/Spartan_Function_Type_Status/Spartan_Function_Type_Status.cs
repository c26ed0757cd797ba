/*
 * Defines a record keyed only by a short Function_Type_Status_Id, limited to 32767, and a wrapper
 * holding such records beside an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Function_Type_Status
{
    public class Spartan_Function_Type_Status
    {
        [Key]
        public short Function_Type_Status_Id { get; set; }
    }

    public class Spartan_Function_Type_StatusPagingModel
    {
        public List<Spartan_Function_Type_Status> Spartan_Function_Type_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
