/*
 * Only an integer FormatFieldId primary key is declared, alongside a paging model that holds a
 * list of these rows and a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Format_Field
{
    public class Spartan_Format_Field
    {
        [Key]
        public int FormatFieldId { get; set; }
    }

    public class Spartan_Format_FieldPagingModel
    {
        public List<Spartan_Format_Field> Spartan_Format_Fields { get; set; }
        public int RowCount { get; set; }
    }
}
