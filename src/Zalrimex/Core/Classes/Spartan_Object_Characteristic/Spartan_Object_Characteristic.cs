/*
 * Defines a record keyed by a short Object_Characteristc_Id, spelled as it stands, plus a wrapper
 * holding a list of these with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Object_Characteristic
{
    public class Spartan_Object_Characteristic
    {
        [Key]
        public short Object_Characteristc_Id { get; set; }
    }

    public class Spartan_Object_CharacteristicPagingModel
    {
        public List<Spartan_Object_Characteristic> Spartan_Object_Characteristics { get; set; }
        public int RowCount { get; set; }
    }
}
