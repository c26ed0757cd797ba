/*
 * Holds only an integer ActionsTrueDetailId primary key and no other fields, plus a paging model
 * pairing a list of these rows with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Actions_True_Detail
{
    public class Spartan_BR_Actions_True_Detail
    {
        [Key]
        public int ActionsTrueDetailId { get; set; }
    }

    public class Spartan_BR_Actions_True_DetailPagingModel
    {
        public List<Spartan_BR_Actions_True_Detail> Spartan_BR_Actions_True_Details { get; set; }
        public int RowCount { get; set; }
    }
}
