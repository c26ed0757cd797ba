/*
 * Defines a record whose only member is a short [Key] Object_Method_Status_Id, capped at 32767,
 * plus a wrapper holding them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Object_Method_Status
{
    public class Spartan_Object_Method_Status
    {
        [Key]
        public short Object_Method_Status_Id { get; set; }
    }

    public class Spartan_Object_Method_StatusPagingModel
    {
        public List<Spartan_Object_Method_Status> Spartan_Object_Method_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
