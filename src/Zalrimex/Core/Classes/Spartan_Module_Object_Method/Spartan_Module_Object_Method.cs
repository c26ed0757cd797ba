/*
 * Defines a record whose only data is a short [Key] Module_Object_Method_Id, and a wrapper holding
 * such records beside an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Module_Object_Method
{
    public class Spartan_Module_Object_Method
    {
        [Key]
        public short Module_Object_Method_Id { get; set; }
    }

    public class Spartan_Module_Object_MethodPagingModel
    {
        public List<Spartan_Module_Object_Method> Spartan_Module_Object_Methods { get; set; }
        public int RowCount { get; set; }
    }
}
