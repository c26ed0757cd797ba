/*
 * Defines a record identified only by an int [Key] Object_Method_Id, plus a wrapper listing such
 * records alongside a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Object_Method
{
    public class Spartan_Object_Method
    {
        [Key]
        public int Object_Method_Id { get; set; }
    }

    public class Spartan_Object_MethodPagingModel
    {
        public List<Spartan_Object_Method> Spartan_Object_Methods { get; set; }
        public int RowCount { get; set; }
    }
}
