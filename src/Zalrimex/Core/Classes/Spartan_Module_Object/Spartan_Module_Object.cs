/*
 * Defines a record keyed by an int Module_Object_Id, its sole property, plus a wrapper carrying a
 * list of them and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Module_Object
{
    public class Spartan_Module_Object
    {
        [Key]
        public int Module_Object_Id { get; set; }
    }

    public class Spartan_Module_ObjectPagingModel
    {
        public List<Spartan_Module_Object> Spartan_Module_Objects { get; set; }
        public int RowCount { get; set; }
    }
}
