/*
 * Holds a Clave-keyed entry with a description, plus a paging wrapper that pairs one page with a
 * row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Presentacion
{
    public class Presentacion
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class PresentacionPagingModel
    {
        public List<Presentacion> Presentacions { get; set; }
        public int RowCount { get; set; }
    }
}
