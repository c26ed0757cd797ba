/*
 * Holds only an integer ActionsFalseDetailId primary key and no other fields, plus a paging model
 * pairing a list of these rows with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Actions_False_Detail
{
    public class Spartan_BR_Actions_False_Detail
    {
        [Key]
        public int ActionsFalseDetailId { get; set; }
    }

    public class Spartan_BR_Actions_False_DetailPagingModel
    {
        public List<Spartan_BR_Actions_False_Detail> Spartan_BR_Actions_False_Details { get; set; }
        public int RowCount { get; set; }
    }
}
