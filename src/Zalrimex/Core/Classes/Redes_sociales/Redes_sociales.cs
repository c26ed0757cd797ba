/*
 * Holds a Clave-keyed entry with a description and a Direccion_URL string, plus a paging wrapper
 * that pairs one page with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Redes_sociales
{
    public class Redes_sociales
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
        public string Direccion_URL { get; set; }
    }

    public class Redes_socialesPagingModel
    {
        public List<Redes_sociales> Redes_socialess { get; set; }
        public int RowCount { get; set; }
    }
}
