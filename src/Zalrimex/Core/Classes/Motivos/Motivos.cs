/*
 * Holds a Clave-keyed entry with a description, plus a paging wrapper that pairs one page of
 * entries with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Motivos
{
    public class Motivos
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class MotivosPagingModel
    {
        public List<Motivos> Motivoss { get; set; }
        public int RowCount { get; set; }
    }
}
