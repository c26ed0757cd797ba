/*
 * Defines a record keyed solely by a short Module_Status_Id, plus a wrapper bundling a list of
 * them with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Module_Status
{
    public class Spartan_Module_Status
    {
        [Key]
        public short Module_Status_Id { get; set; }
    }

    public class Spartan_Module_StatusPagingModel
    {
        public List<Spartan_Module_Status> Spartan_Module_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
