/*
 * Defines a record whose only property is an int [Key] PresentationViewId, plus a wrapper carrying
 * a list of them and an independent RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Report_Presentation_View
{
    public class Spartan_Report_Presentation_View
    {
        [Key]
        public int PresentationViewId { get; set; }
    }

    public class Spartan_Report_Presentation_ViewPagingModel
    {
        public List<Spartan_Report_Presentation_View> Spartan_Report_Presentation_Views { get; set; }
        public int RowCount { get; set; }
    }
}
