/*
 * Holds a Clave-keyed entry with a text description, plus a paging wrapper that pairs one page of
 * entries with a separately set row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Preferencias_Preparacion
{
    public class Preferencias_Preparacion
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Preferencias_PreparacionPagingModel
    {
        public List<Preferencias_Preparacion> Preferencias_Preparacions { get; set; }
        public int RowCount { get; set; }
    }
}
