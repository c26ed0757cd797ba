/*
 * Defines a record whose sole member is an int [Key] IdType, and a wrapper carrying a list of
 * these records beside a separate int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Traduction_Object_Type
{
    public class Spartan_Traduction_Object_Type
    {
        [Key]
        public int IdType { get; set; }
    }

    public class Spartan_Traduction_Object_TypePagingModel
    {
        public List<Spartan_Traduction_Object_Type> Spartan_Traduction_Object_Types { get; set; }
        public int RowCount { get; set; }
    }
}
