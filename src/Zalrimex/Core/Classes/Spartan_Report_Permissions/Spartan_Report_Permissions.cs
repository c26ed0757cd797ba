/*
 * Defines a record identified only by an int [Key] ReportPermissionId, plus a wrapper whose list
 * property is named Spartan_Report_Permissionss and sits beside RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Permissions
{
    public class Spartan_Report_Permissions
    {
        [Key]
        public int ReportPermissionId { get; set; }
    }

    public class Spartan_Report_PermissionsPagingModel
    {
        public List<Spartan_Report_Permissions> Spartan_Report_Permissionss { get; set; }
        public int RowCount { get; set; }
    }
}
