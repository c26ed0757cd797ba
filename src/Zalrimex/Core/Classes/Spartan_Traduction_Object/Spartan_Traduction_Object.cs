/*
 * Defines a record identified only by an int [Key] IdObject, plus a wrapper pairing a list of them
 * with an int RowCount set independently.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Traduction_Object
{
    public class Spartan_Traduction_Object
    {
        [Key]
        public int IdObject { get; set; }
    }

    public class Spartan_Traduction_ObjectPagingModel
    {
        public List<Spartan_Traduction_Object> Spartan_Traduction_Objects { get; set; }
        public int RowCount { get; set; }
    }
}
