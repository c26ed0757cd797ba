/*
 * Holds a Clave-keyed entry with a description, and a paging wrapper that carries one page of
 * entries and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Profesiones
{
    public class Profesiones
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class ProfesionesPagingModel
    {
        public List<Profesiones> Profesioness { get; set; }
        public int RowCount { get; set; }
    }
}
