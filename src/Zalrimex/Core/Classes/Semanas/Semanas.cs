/*
 * Describes one week keyed by Clave: year and week number as text, start and end as nullable
 * dates, and start and end month as text. A paging wrapper adds a list with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Semanas
{
    public class Semanas
    {
        [Key]
        public int Clave { get; set; }
        public string Ano { get; set; }
        public string Semana { get; set; }
        public DateTime? Fecha_inicio { get; set; }
        public DateTime? Fecha_fin { get; set; }
        public string Mes_inicio { get; set; }
        public string Mes_fin { get; set; }
    }

    public class SemanasPagingModel
    {
        public List<Semanas> Semanass { get; set; }
        public int RowCount { get; set; }
    }
}
