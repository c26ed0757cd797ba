/*
 * Defines a record keyed by a short Module_Object_Characteristic_Id, so ids cannot exceed 32767,
 * and a wrapper pairing a list of these records with an int RowCount that is set on its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Module_Object_Characteristic
{
    public class Spartan_Module_Object_Characteristic
    {
        [Key]
        public short Module_Object_Characteristic_Id { get; set; }
    }

    public class Spartan_Module_Object_CharacteristicPagingModel
    {
        public List<Spartan_Module_Object_Characteristic> Spartan_Module_Object_Characteristics { get; set; }
        public int RowCount { get; set; }
    }
}
