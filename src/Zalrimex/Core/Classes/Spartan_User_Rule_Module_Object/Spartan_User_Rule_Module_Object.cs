/*
 * Defines a record keyed by the int User_Rule_Module_Object_Id that carries a nullable int
 * Spartan_User_Role, plus a paging model that returns a list of them together with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Rule_Module_Object
{
    public class Spartan_User_Rule_Module_Object
    {
        [Key]
        public int User_Rule_Module_Object_Id { get; set; }
        public int? Spartan_User_Role { get; set; }
    }

    public class Spartan_User_Rule_Module_ObjectPagingModel
    {
        public List<Spartan_User_Rule_Module_Object> Spartan_User_Rule_Module_Objects { get; set; }
        public int RowCount { get; set; }
    }
}
