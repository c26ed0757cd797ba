/*
 * Defines a record identified only by a short [Key] Session_Event_Type_Id, limited to 32767, plus
 * a wrapper listing such records with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Session_Event_Type
{
    public class Spartan_Session_Event_Type
    {
        [Key]
        public short Session_Event_Type_Id { get; set; }
    }

    public class Spartan_Session_Event_TypePagingModel
    {
        public List<Spartan_Session_Event_Type> Spartan_Session_Event_Types { get; set; }
        public int RowCount { get; set; }
    }
}
