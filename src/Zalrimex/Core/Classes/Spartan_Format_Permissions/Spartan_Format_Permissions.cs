/*
 * Holds only an integer PermissionId primary key and no other fields, plus a paging model pairing
 * a list of these rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Format_Permissions
{
    public class Spartan_Format_Permissions
    {
        [Key]
        public int PermissionId { get; set; }
    }

    public class Spartan_Format_PermissionsPagingModel
    {
        public List<Spartan_Format_Permissions> Spartan_Format_Permissionss { get; set; }
        public int RowCount { get; set; }
    }
}
