/*
 * Only an integer ConditionsDetailId primary key is declared, alongside a paging model that holds
 * a list of these rows and a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Conditions_Detail
{
    public class Spartan_BR_Conditions_Detail
    {
        [Key]
        public int ConditionsDetailId { get; set; }
    }

    public class Spartan_BR_Conditions_DetailPagingModel
    {
        public List<Spartan_BR_Conditions_Detail> Spartan_BR_Conditions_Details { get; set; }
        public int RowCount { get; set; }
    }
}
