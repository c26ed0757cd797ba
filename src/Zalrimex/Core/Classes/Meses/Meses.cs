/*
 * Holds a Clave-keyed entry with a name and a day count stored as text, plus a paging wrapper with
 * one page and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Meses
{
    public class Meses
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre { get; set; }
        public string Cantidad_de_dias { get; set; }
    }

    public class MesesPagingModel
    {
        public List<Meses> Mesess { get; set; }
        public int RowCount { get; set; }
    }
}
