/*
 * Defines a record whose only member is an int [Key] Transition_Event_Type_Id, and a wrapper
 * pairing a list of these records with an int RowCount set on its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Transition_Event_Type
{
    public class Spartan_Transition_Event_Type
    {
        [Key]
        public int Transition_Event_Type_Id { get; set; }
    }

    public class Spartan_Transition_Event_TypePagingModel
    {
        public List<Spartan_Transition_Event_Type> Spartan_Transition_Event_Types { get; set; }
        public int RowCount { get; set; }
    }
}
