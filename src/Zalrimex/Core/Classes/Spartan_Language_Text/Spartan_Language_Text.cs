/*
 * Defines a record whose sole member is an int [Key] Language_Text_Id, plus a wrapper carrying a
 * list of them and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Language_Text
{
    public class Spartan_Language_Text
    {
        [Key]
        public int Language_Text_Id { get; set; }
    }

    public class Spartan_Language_TextPagingModel
    {
        public List<Spartan_Language_Text> Spartan_Language_Texts { get; set; }
        public int RowCount { get; set; }
    }
}
