/*
 * Defines a record identified only by the int User_Role_Status_Id marked [Key], plus a paging
 * model that holds a list of them next to an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Role_Status
{
    public class Spartan_User_Role_Status
    {
        [Key]
        public int User_Role_Status_Id { get; set; }
    }

    public class Spartan_User_Role_StatusPagingModel
    {
        public List<Spartan_User_Role_Status> Spartan_User_Role_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
