/*
 * Defines a record with a short [Key] Token_Type_Id as its only property, plus a wrapper pairing a
 * list of them with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Token_Type
{
    public class Spartan_Token_Type
    {
        [Key]
        public short Token_Type_Id { get; set; }
    }

    public class Spartan_Token_TypePagingModel
    {
        public List<Spartan_Token_Type> Spartan_Token_Types { get; set; }
        public int RowCount { get; set; }
    }
}
