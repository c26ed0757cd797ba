/*
 * Defines a record keyed by a short Transaction_Log_Type_Id, whose prefix differs from the class
 * name, plus a wrapper listing such records with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Transition_Log_Type
{
    public class Spartan_Transition_Log_Type
    {
        [Key]
        public short Transaction_Log_Type_Id { get; set; }
    }

    public class Spartan_Transition_Log_TypePagingModel
    {
        public List<Spartan_Transition_Log_Type> Spartan_Transition_Log_Types { get; set; }
        public int RowCount { get; set; }
    }
}
