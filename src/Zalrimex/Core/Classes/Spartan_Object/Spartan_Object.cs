/*
 * Defines a record keyed by an int Object_Id and nothing else, and a wrapper pairing a list of
 * them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Object
{
    public class Spartan_Object
    {
        [Key]
        public int Object_Id { get; set; }
    }

    public class Spartan_ObjectPagingModel
    {
        public List<Spartan_Object> Spartan_Objects { get; set; }
        public int RowCount { get; set; }
    }
}
