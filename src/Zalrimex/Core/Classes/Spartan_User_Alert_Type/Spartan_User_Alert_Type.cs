/*
 * Defines a record identified only by a short [Key] User_Alert_Type_Id, plus a wrapper bundling a
 * list of these with a separate int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Alert_Type
{
    public class Spartan_User_Alert_Type
    {
        [Key]
        public short User_Alert_Type_Id { get; set; }
    }

    public class Spartan_User_Alert_TypePagingModel
    {
        public List<Spartan_User_Alert_Type> Spartan_User_Alert_Types { get; set; }
        public int RowCount { get; set; }
    }
}
