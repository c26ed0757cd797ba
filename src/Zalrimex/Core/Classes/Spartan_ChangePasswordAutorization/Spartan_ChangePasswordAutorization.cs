/*
 * Declares only an integer Clave primary key and no other fields, plus a paging model that pairs a
 * list of these rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_ChangePasswordAutorization
{
    public class Spartan_ChangePasswordAutorization
    {
        [Key]
        public int Clave { get; set; }
    }

    public class Spartan_ChangePasswordAutorizationPagingModel
    {
        public List<Spartan_ChangePasswordAutorization> Spartan_ChangePasswordAutorizations { get; set; }
        public int RowCount { get; set; }
    }
}
