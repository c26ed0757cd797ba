/*
 * Defines a record keyed by the int User_Rule_Object_Function_Id with a nullable int
 * Spartan_User_Role that may be left unset, and a paging model holding a list of them and
 * RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Rule_Object_Function
{
    public class Spartan_User_Rule_Object_Function
    {
        [Key]
        public int User_Rule_Object_Function_Id { get; set; }
        public int? Spartan_User_Role { get; set; }
    }

    public class Spartan_User_Rule_Object_FunctionPagingModel
    {
        public List<Spartan_User_Rule_Object_Function> Spartan_User_Rule_Object_Functions { get; set; }
        public int RowCount { get; set; }
    }
}
