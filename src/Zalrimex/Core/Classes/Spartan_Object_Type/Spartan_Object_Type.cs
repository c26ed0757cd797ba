/*
 * Defines a record keyed only by a short Object_Type_Id, plus a wrapper holding a list of such
 * records and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Object_Type
{
    public class Spartan_Object_Type
    {
        [Key]
        public short Object_Type_Id { get; set; }
    }

    public class Spartan_Object_TypePagingModel
    {
        public List<Spartan_Object_Type> Spartan_Object_Types { get; set; }
        public int RowCount { get; set; }
    }
}
