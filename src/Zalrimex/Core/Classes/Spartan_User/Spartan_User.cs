/*
 * Defines a record keyed by an int Id_User that also carries three plain string fields for Name,
 * Username and Password. It also defines a wrapper pairing a list of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User
{
    public class Spartan_User
    {
        [Key]
        public int Id_User { get; set; }
        /// <summary>
        /// No validation attributes are applied, so any of these strings may be null or empty.
        /// </summary>
        public string Name { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class Spartan_UserPagingModel
    {
        public List<Spartan_User> Spartan_Users { get; set; }
        public int RowCount { get; set; }
    }
}
