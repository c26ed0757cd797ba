/*
 * Defines a record whose only member is a short [Key] Method_Type_Status_Id, plus a wrapper
 * holding such records and a separate int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Method_Type_Status
{
    public class Spartan_Method_Type_Status
    {
        [Key]
        public short Method_Type_Status_Id { get; set; }
    }

    public class Spartan_Method_Type_StatusPagingModel
    {
        public List<Spartan_Method_Type_Status> Spartan_Method_Type_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
