/*
 * Defines a record identified only by a short [Key] Menu_Style_Id, and a wrapper holding a list of
 * these alongside an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Menu_Style
{
    public class Spartan_Menu_Style
    {
        [Key]
        public short Menu_Style_Id { get; set; }
    }

    public class Spartan_Menu_StylePagingModel
    {
        public List<Spartan_Menu_Style> Spartan_Menu_Styles { get; set; }
        public int RowCount { get; set; }
    }
}
