/*
 * Declares only an ActionResultId key typed as short, so ids must fit -32768 to 32767, plus a
 * paging model with a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Action_Result
{
    public class Spartan_BR_Action_Result
    {
        [Key]
        public short ActionResultId { get; set; }
    }

    public class Spartan_BR_Action_ResultPagingModel
    {
        public List<Spartan_BR_Action_Result> Spartan_BR_Action_Results { get; set; }
        public int RowCount { get; set; }
    }
}
