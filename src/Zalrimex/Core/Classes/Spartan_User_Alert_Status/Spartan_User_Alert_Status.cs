/*
 * Defines a record whose sole member is a short [Key] User_Alert_Status_Id, capped at 32767, and a
 * wrapper carrying a list of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Alert_Status
{
    public class Spartan_User_Alert_Status
    {
        [Key]
        public short User_Alert_Status_Id { get; set; }
    }

    public class Spartan_User_Alert_StatusPagingModel
    {
        public List<Spartan_User_Alert_Status> Spartan_User_Alert_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
