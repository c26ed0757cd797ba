/*
 * Declares only a FormatTypeId key typed as short, so ids must fit -32768 to 32767, plus a paging
 * model with a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Format_Type
{
    public class Spartan_Format_Type
    {
        [Key]
        public short FormatTypeId { get; set; }
    }

    public class Spartan_Format_TypePagingModel
    {
        public List<Spartan_Format_Type> Spartan_Format_Types { get; set; }
        public int RowCount { get; set; }
    }
}
