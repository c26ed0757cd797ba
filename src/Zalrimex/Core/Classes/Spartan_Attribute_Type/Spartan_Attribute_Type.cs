/*
 * Declares only an integer Attribute_Type_Id primary key, plus a paging model pairing a list of
 * these rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Attribute_Type
{
    public class Spartan_Attribute_Type
    {
        [Key]
        public int Attribute_Type_Id { get; set; }
    }

    public class Spartan_Attribute_TypePagingModel
    {
        public List<Spartan_Attribute_Type> Spartan_Attribute_Types { get; set; }
        public int RowCount { get; set; }
    }
}
