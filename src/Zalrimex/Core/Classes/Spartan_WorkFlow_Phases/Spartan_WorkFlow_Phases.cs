/*
 * Defines a record identified only by the int PhasesId key, plus a paging model that returns a
 * list of them with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Phases
{
    public class Spartan_WorkFlow_Phases
    {
        [Key]
        public int PhasesId { get; set; }
    }

    public class Spartan_WorkFlow_PhasesPagingModel
    {
        public List<Spartan_WorkFlow_Phases> Spartan_WorkFlow_Phasess { get; set; }
        public int RowCount { get; set; }
    }
}
