/*
 * Defines a record keyed by a short Module_Id and nothing more, and a wrapper bundling a list of
 * them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Module
{
    public class Spartan_Module
    {
        [Key]
        public short Module_Id { get; set; }
    }

    public class Spartan_ModulePagingModel
    {
        public List<Spartan_Module> Spartan_Modules { get; set; }
        public int RowCount { get; set; }
    }
}
