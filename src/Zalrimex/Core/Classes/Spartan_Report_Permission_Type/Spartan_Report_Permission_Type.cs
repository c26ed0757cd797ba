/*
 * Defines a record keyed by a short PermissionTypeId, capped at 32767, and a wrapper holding a
 * list of such records with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Permission_Type
{
    public class Spartan_Report_Permission_Type
    {
        [Key]
        public short PermissionTypeId { get; set; }
    }

    public class Spartan_Report_Permission_TypePagingModel
    {
        public List<Spartan_Report_Permission_Type> Spartan_Report_Permission_Types { get; set; }
        public int RowCount { get; set; }
    }
}
