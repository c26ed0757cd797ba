/*
 * Defines a record keyed only by an int IdTraduction, plus a wrapper whose list property is named
 * Spartan_Traduction_Processs and sits next to RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Traduction_Process
{
    public class Spartan_Traduction_Process
    {
        [Key]
        public int IdTraduction { get; set; }
    }

    public class Spartan_Traduction_ProcessPagingModel
    {
        public List<Spartan_Traduction_Process> Spartan_Traduction_Processs { get; set; }
        public int RowCount { get; set; }
    }
}
