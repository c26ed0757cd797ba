/*
 * Declares only an integer PresentationControlTypeId primary key with no other data, plus a paging
 * model that pairs a list of these rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Presentation_Control_Type
{
    public class Spartan_BR_Presentation_Control_Type
    {
        [Key]
        public int PresentationControlTypeId { get; set; }
    }

    public class Spartan_BR_Presentation_Control_TypePagingModel
    {
        public List<Spartan_BR_Presentation_Control_Type> Spartan_BR_Presentation_Control_Types { get; set; }
        public int RowCount { get; set; }
    }
}
