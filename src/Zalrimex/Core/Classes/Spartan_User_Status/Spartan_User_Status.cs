/*
 * Defines a record whose only member is the int User_Status_Id key, and a paging model that
 * carries a list of these records with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Status
{
    public class Spartan_User_Status
    {
        [Key]
        public int User_Status_Id { get; set; }
    }

    public class Spartan_User_StatusPagingModel
    {
        public List<Spartan_User_Status> Spartan_User_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
