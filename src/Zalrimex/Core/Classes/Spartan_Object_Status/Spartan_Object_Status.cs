/*
 * Defines a record holding just a short [Key] Object_Status_Id, and a wrapper carrying a list of
 * them beside an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Object_Status
{
    public class Spartan_Object_Status
    {
        [Key]
        public short Object_Status_Id { get; set; }
    }

    public class Spartan_Object_StatusPagingModel
    {
        public List<Spartan_Object_Status> Spartan_Object_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
