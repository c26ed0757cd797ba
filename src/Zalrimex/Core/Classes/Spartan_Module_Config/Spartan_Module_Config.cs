/*
 * Defines a record identified only by a short [Key] Module_Config_Id, and a wrapper holding a list
 * of them next to an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Module_Config
{
    public class Spartan_Module_Config
    {
        [Key]
        public short Module_Config_Id { get; set; }
    }

    public class Spartan_Module_ConfigPagingModel
    {
        public List<Spartan_Module_Config> Spartan_Module_Configs { get; set; }
        public int RowCount { get; set; }
    }
}
