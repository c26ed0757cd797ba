/*
 * Defines a record identified solely by an int [Key] System_Layout_Id, and a wrapper holding a
 * list of them with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_System_Layout
{
    public class Spartan_System_Layout
    {
        [Key]
        public int System_Layout_Id { get; set; }
    }

    public class Spartan_System_LayoutPagingModel
    {
        public List<Spartan_System_Layout> Spartan_System_Layouts { get; set; }
        public int RowCount { get; set; }
    }
}
