/*
 * Declares only an OperationId key typed as short, so ids must fit -32768 to 32767, plus a paging
 * model with a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Operation
{
    public class Spartan_BR_Operation
    {
        [Key]
        public short OperationId { get; set; }
    }

    public class Spartan_BR_OperationPagingModel
    {
        public List<Spartan_BR_Operation> Spartan_BR_Operations { get; set; }
        public int RowCount { get; set; }
    }
}
