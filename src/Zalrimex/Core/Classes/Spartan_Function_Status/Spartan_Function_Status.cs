/*
 * Defines a single-field record keyed by a short Function_Status_Id, together with a wrapper
 * holding a list of them and an independent int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Function_Status
{
    public class Spartan_Function_Status
    {
        [Key]
        public short Function_Status_Id { get; set; }
    }

    public class Spartan_Function_StatusPagingModel
    {
        public List<Spartan_Function_Status> Spartan_Function_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
