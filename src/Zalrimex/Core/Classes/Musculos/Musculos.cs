/*
 * Holds a Folio-keyed entry with a description, plus a paging wrapper that pairs one page of
 * entries with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Musculos
{
    public class Musculos
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class MusculosPagingModel
    {
        public List<Musculos> Musculoss { get; set; }
        public int RowCount { get; set; }
    }
}
