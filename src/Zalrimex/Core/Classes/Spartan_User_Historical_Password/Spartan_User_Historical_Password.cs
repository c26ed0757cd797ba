/*
 * Defines a record keyed only by an int Clave, with no other fields, and a wrapper carrying a list
 * of these records with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Historical_Password
{
    public class Spartan_User_Historical_Password
    {
        [Key]
        public int Clave { get; set; }
    }

    public class Spartan_User_Historical_PasswordPagingModel
    {
        public List<Spartan_User_Historical_Password> Spartan_User_Historical_Passwords { get; set; }
        public int RowCount { get; set; }
    }
}
