/*
 * Defines a record keyed solely by an int Object_Path_Id, and a wrapper pairing a list of those
 * records with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Object_Path
{
    public class Spartan_Object_Path
    {
        [Key]
        public int Object_Path_Id { get; set; }
    }

    public class Spartan_Object_PathPagingModel
    {
        public List<Spartan_Object_Path> Spartan_Object_Paths { get; set; }
        public int RowCount { get; set; }
    }
}
