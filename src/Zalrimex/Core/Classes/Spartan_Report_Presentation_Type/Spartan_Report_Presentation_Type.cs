/*
 * Defines a record keyed solely by an int PresentationTypeId, and a wrapper pairing a list of
 * those records with an int RowCount set separately.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Presentation_Type
{
    public class Spartan_Report_Presentation_Type
    {
        [Key]
        public int PresentationTypeId { get; set; }
    }

    public class Spartan_Report_Presentation_TypePagingModel
    {
        public List<Spartan_Report_Presentation_Type> Spartan_Report_Presentation_Types { get; set; }
        public int RowCount { get; set; }
    }
}
