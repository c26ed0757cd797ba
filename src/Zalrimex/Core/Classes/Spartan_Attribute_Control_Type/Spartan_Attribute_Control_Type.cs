/*
 * Declares only a ControlTypeId key typed as short, so ids must lie between -32768 and 32767, plus
 * a paging model with a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Attribute_Control_Type
{
    public class Spartan_Attribute_Control_Type
    {
        [Key]
        public short ControlTypeId { get; set; }
    }

    public class Spartan_Attribute_Control_TypePagingModel
    {
        public List<Spartan_Attribute_Control_Type> Spartan_Attribute_Control_Types { get; set; }
        public int RowCount { get; set; }
    }
}
