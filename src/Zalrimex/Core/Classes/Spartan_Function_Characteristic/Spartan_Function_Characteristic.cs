/*
 * Declares only a Function_Characteristic key typed as short, so ids must fit -32768 to 32767,
 * plus a paging model that pairs a list of rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Function_Characteristic
{
    public class Spartan_Function_Characteristic
    {
        [Key]
        public short Function_Characteristic { get; set; }
    }

    public class Spartan_Function_CharacteristicPagingModel
    {
        public List<Spartan_Function_Characteristic> Spartan_Function_Characteristics { get; set; }
        public int RowCount { get; set; }
    }
}
