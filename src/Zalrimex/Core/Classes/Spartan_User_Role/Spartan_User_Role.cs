/*
 * Defines a record identified only by its int User_Role_Id key, plus a paging model that pairs a
 * list of such records with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Role
{
    public class Spartan_User_Role
    {
        [Key]
        public int User_Role_Id { get; set; }
    }

    public class Spartan_User_RolePagingModel
    {
        public List<Spartan_User_Role> Spartan_User_Roles { get; set; }
        public int RowCount { get; set; }
    }
}
