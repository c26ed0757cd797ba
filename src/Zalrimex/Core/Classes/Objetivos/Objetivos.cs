/*
 * Holds a Clave-keyed entry with a description, and a paging wrapper that pairs one page of
 * entries with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Objetivos
{
    public class Objetivos
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class ObjetivosPagingModel
    {
        public List<Objetivos> Objetivoss { get; set; }
        public int RowCount { get; set; }
    }
}
