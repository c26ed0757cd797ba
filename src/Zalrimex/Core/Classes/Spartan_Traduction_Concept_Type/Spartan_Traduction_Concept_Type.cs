/*
 * Defines a record keyed by an int IdConcept, the only member, and a wrapper carrying a list of
 * these records alongside a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Traduction_Concept_Type
{
    public class Spartan_Traduction_Concept_Type
    {
        [Key]
        public int IdConcept { get; set; }
    }

    public class Spartan_Traduction_Concept_TypePagingModel
    {
        public List<Spartan_Traduction_Concept_Type> Spartan_Traduction_Concept_Types { get; set; }
        public int RowCount { get; set; }
    }
}
