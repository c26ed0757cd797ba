/*
 * Defines a record keyed only by an int User__Alert_Id, with its double underscore as written,
 * plus a wrapper holding them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Alert
{
    public class Spartan_User_Alert
    {
        [Key]
        public int User__Alert_Id { get; set; }
    }

    public class Spartan_User_AlertPagingModel
    {
        public List<Spartan_User_Alert> Spartan_User_Alerts { get; set; }
        public int RowCount { get; set; }
    }
}
