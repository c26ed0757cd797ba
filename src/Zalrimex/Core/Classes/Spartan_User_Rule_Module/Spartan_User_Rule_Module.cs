/*
 * Defines a record keyed by a short User_Rule_Module_Id, which caps key values at 32767, with an
 * optional int Spartan_User_Role, plus a paging model that lists them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_User_Rule_Module
{
    public class Spartan_User_Rule_Module
    {
        [Key]
        public short User_Rule_Module_Id { get; set; }
        public int? Spartan_User_Role { get; set; }
    }

    public class Spartan_User_Rule_ModulePagingModel
    {
        public List<Spartan_User_Rule_Module> Spartan_User_Rule_Modules { get; set; }
        public int RowCount { get; set; }
    }
}
