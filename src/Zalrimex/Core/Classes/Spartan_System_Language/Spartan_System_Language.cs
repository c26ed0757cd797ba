/*
 * Defines a record keyed only by a short System_Language_Id, capped at 32767, plus a wrapper
 * bundling a list of these with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_System_Language
{
    public class Spartan_System_Language
    {
        [Key]
        public short System_Language_Id { get; set; }
    }

    public class Spartan_System_LanguagePagingModel
    {
        public List<Spartan_System_Language> Spartan_System_Languages { get; set; }
        public int RowCount { get; set; }
    }
}
