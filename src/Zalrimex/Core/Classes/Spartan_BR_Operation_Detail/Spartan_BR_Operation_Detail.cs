/*
 * Holds only an integer OperationDetailId primary key and no other fields, plus a paging model
 * that pairs a list of these rows with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Operation_Detail
{
    public class Spartan_BR_Operation_Detail
    {
        [Key]
        public int OperationDetailId { get; set; }
    }

    public class Spartan_BR_Operation_DetailPagingModel
    {
        public List<Spartan_BR_Operation_Detail> Spartan_BR_Operation_Details { get; set; }
        public int RowCount { get; set; }
    }
}
