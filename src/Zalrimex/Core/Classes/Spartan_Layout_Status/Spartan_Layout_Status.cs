/*
 * Defines a record keyed by a short Layout_Status_Id and nothing else, and a wrapper bundling a
 * list of them with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Layout_Status
{
    public class Spartan_Layout_Status
    {
        [Key]
        public short Layout_Status_Id { get; set; }
    }

    public class Spartan_Layout_StatusPagingModel
    {
        public List<Spartan_Layout_Status> Spartan_Layout_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
