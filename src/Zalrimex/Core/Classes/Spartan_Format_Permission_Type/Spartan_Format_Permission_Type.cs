/*
 * Declares only a PermissionTypeId key typed as short, so ids must fit -32768 to 32767, plus a
 * paging model that holds a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Format_Permission_Type
{
    public class Spartan_Format_Permission_Type
    {
        [Key]
        public short PermissionTypeId { get; set; }
    }

    public class Spartan_Format_Permission_TypePagingModel
    {
        public List<Spartan_Format_Permission_Type> Spartan_Format_Permission_Types { get; set; }
        public int RowCount { get; set; }
    }
}
