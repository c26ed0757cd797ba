/*
 * Defines a record whose only member is a short key marked with [Key], so ids run up to 32767. It
 * also defines a wrapper that holds a list of these records next to an int RowCount that is set
 * separately.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Function_Characteristic_Config
{
    public class Spartan_Function_Characteristic_Config
    {
        [Key]
        public short Function_Characteristic_Config_Id { get; set; }
    }

    public class Spartan_Function_Characteristic_ConfigPagingModel
    {
        public List<Spartan_Function_Characteristic_Config> Spartan_Function_Characteristic_Configs { get; set; }
        public int RowCount { get; set; }
    }
}
