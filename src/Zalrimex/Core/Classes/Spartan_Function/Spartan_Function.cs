/*
 * Holds just a Function_Id key typed as short, limiting ids to -32768 through 32767, plus a paging
 * model with a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Function
{
    public class Spartan_Function
    {
        [Key]
        public short Function_Id { get; set; }
    }

    public class Spartan_FunctionPagingModel
    {
        public List<Spartan_Function> Spartan_Functions { get; set; }
        public int RowCount { get; set; }
    }
}
