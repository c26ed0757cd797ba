/*
 * Defines a record keyed by a short System_Menu_Orientation_Id, whose prefix differs from the
 * class name, plus a wrapper listing them with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Menu_Orientation
{
    public class Spartan_Menu_Orientation
    {
        [Key]
        public short System_Menu_Orientation_Id { get; set; }
    }

    public class Spartan_Menu_OrientationPagingModel
    {
        public List<Spartan_Menu_Orientation> Spartan_Menu_Orientations { get; set; }
        public int RowCount { get; set; }
    }
}
