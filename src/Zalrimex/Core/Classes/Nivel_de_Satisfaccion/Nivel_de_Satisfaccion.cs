/*
 * Holds a Clave-keyed entry with a text description, plus a paging wrapper that carries one page
 * of entries and a separately set row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Nivel_de_Satisfaccion
{
    public class Nivel_de_Satisfaccion
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Nivel_de_SatisfaccionPagingModel
    {
        public List<Nivel_de_Satisfaccion> Nivel_de_Satisfaccions { get; set; }
        public int RowCount { get; set; }
    }
}
