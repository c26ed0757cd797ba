/*
 * Defines a record keyed solely by an int IdLanguage, and a wrapper bundling a list of such
 * records with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Traduction_Language
{
    public class Spartan_Traduction_Language
    {
        [Key]
        public int IdLanguage { get; set; }
    }

    public class Spartan_Traduction_LanguagePagingModel
    {
        public List<Spartan_Traduction_Language> Spartan_Traduction_Languages { get; set; }
        public int RowCount { get; set; }
    }
}
