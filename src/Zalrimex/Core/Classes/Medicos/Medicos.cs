/*
 * Holds only a Folio primary key and no other data, plus a paging wrapper that pairs one page of
 * these with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Medicos
{
    public class Medicos
    {
        [Key]
        public int Folio { get; set; }
    }

    public class MedicosPagingModel
    {
        public List<Medicos> Medicoss { get; set; }
        public int RowCount { get; set; }
    }
}
