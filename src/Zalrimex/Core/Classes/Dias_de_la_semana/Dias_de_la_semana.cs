/*
 * Lookup row keyed by Clave with two text columns, Texto and Dia, plus a paging wrapper holding a
 * list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Dias_de_la_semana
{
    public class Dias_de_la_semana
    {
        [Key]
        public int Clave { get; set; }
        public string Texto { get; set; }
        public string Dia { get; set; }
    }

    public class Dias_de_la_semanaPagingModel
    {
        public List<Dias_de_la_semana> Dias_de_la_semanas { get; set; }
        public int RowCount { get; set; }
    }
}
