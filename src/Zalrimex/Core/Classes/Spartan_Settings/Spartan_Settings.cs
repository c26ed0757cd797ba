/*
 * Defines a record keyed by a string Clave rather than a number, plus a wrapper holding a list of
 * them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Settings
{
    public class Spartan_Settings
    {
        [Key]
        public string Clave { get; set; }
    }

    public class Spartan_SettingsPagingModel
    {
        public List<Spartan_Settings> Spartan_Settingss { get; set; }
        public int RowCount { get; set; }
    }
}
