/*
 * Holds a Clave-keyed entry with a description, plus a paging wrapper that pairs one page of
 * entries with a separately set row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Periodo_del_dia
{
    public class Periodo_del_dia
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Periodo_del_diaPagingModel
    {
        public List<Periodo_del_dia> Periodo_del_dias { get; set; }
        public int RowCount { get; set; }
    }
}
