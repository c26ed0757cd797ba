/*
 * Carries only an integer Clave primary key and no other fields, plus a paging model that pairs a
 * list of these rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.SpartanChangePasswordAutorizationEstatus
{
    public class SpartanChangePasswordAutorizationEstatus
    {
        [Key]
        public int Clave { get; set; }
    }

    public class SpartanChangePasswordAutorizationEstatusPagingModel
    {
        public List<SpartanChangePasswordAutorizationEstatus> SpartanChangePasswordAutorizationEstatuss { get; set; }
        public int RowCount { get; set; }
    }
}
