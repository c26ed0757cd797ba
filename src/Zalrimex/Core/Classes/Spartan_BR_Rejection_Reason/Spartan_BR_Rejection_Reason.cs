/*
 * Declares only an integer Key_Rejection_Reason primary key with no other data, plus a paging
 * model pairing a list of these rows with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason
{
    public class Spartan_BR_Rejection_Reason
    {
        [Key]
        public int Key_Rejection_Reason { get; set; }
    }

    public class Spartan_BR_Rejection_ReasonPagingModel
    {
        public List<Spartan_BR_Rejection_Reason> Spartan_BR_Rejection_Reasons { get; set; }
        public int RowCount { get; set; }
    }
}
