/*
 * Holds a Clave-keyed entry with a description, plus a paging wrapper that carries one page of
 * entries and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Parentesco
{
    public class Parentesco
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class ParentescoPagingModel
    {
        public List<Parentesco> Parentescos { get; set; }
        public int RowCount { get; set; }
    }
}
