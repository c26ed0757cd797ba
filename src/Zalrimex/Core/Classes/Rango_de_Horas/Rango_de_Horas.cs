/*
 * Holds a Clave-keyed entry with a description, plus a paging wrapper that pairs one page of
 * entries with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Rango_de_Horas
{
    public class Rango_de_Horas
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Rango_de_HorasPagingModel
    {
        public List<Rango_de_Horas> Rango_de_Horass { get; set; }
        public int RowCount { get; set; }
    }
}
