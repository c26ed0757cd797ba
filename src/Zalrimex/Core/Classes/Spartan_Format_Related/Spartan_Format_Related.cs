/*
 * Only an integer Clave primary key is declared, alongside a paging model that holds a list of
 * these rows and a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Format_Related
{
    public class Spartan_Format_Related
    {
        [Key]
        public int Clave { get; set; }
    }

    public class Spartan_Format_RelatedPagingModel
    {
        public List<Spartan_Format_Related> Spartan_Format_Relateds { get; set; }
        public int RowCount { get; set; }
    }
}
