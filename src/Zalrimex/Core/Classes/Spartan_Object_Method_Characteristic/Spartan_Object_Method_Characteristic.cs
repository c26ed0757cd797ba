/*
 * Defines a record keyed by an int Object_Method_Characteristic_Id, its sole property, and a
 * wrapper bundling a list of these with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Object_Method_Characteristic
{
    public class Spartan_Object_Method_Characteristic
    {
        [Key]
        public int Object_Method_Characteristic_Id { get; set; }
    }

    public class Spartan_Object_Method_CharacteristicPagingModel
    {
        public List<Spartan_Object_Method_Characteristic> Spartan_Object_Method_Characteristics { get; set; }
        public int RowCount { get; set; }
    }
}
