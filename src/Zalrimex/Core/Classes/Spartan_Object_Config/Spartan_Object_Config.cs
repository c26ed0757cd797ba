/*
 * Defines a record with a short [Key] Object_Config_Id as its only member, and a wrapper carrying
 * a list of them and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Object_Config
{
    public class Spartan_Object_Config
    {
        [Key]
        public short Object_Config_Id { get; set; }
    }

    public class Spartan_Object_ConfigPagingModel
    {
        public List<Spartan_Object_Config> Spartan_Object_Configs { get; set; }
        public int RowCount { get; set; }
    }
}
