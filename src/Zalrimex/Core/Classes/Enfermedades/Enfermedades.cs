/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper holding a list and a
 * separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Enfermedades
{
    public class Enfermedades
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class EnfermedadesPagingModel
    {
        public List<Enfermedades> Enfermedadess { get; set; }
        public int RowCount { get; set; }
    }
}
