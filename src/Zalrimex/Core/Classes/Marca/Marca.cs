/*
 * Holds a Clave-keyed entry with a description, and a paging wrapper for one page of entries and a
 * row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Marca
{
    public class Marca
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class MarcaPagingModel
    {
        public List<Marca> Marcas { get; set; }
        public int RowCount { get; set; }
    }
}
