/*
 * Defines a record whose sole member is a short [Key] System_Id, and a wrapper carrying a list of
 * them beside a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_System
{
    public class Spartan_System
    {
        [Key]
        public short System_Id { get; set; }
    }

    public class Spartan_SystemPagingModel
    {
        public List<Spartan_System> Spartan_Systems { get; set; }
        public int RowCount { get; set; }
    }
}
