/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that pairs a list of
 * these rows with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Frecuencia_Sustancias
{
    public class Frecuencia_Sustancias
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Frecuencia_SustanciasPagingModel
    {
        public List<Frecuencia_Sustancias> Frecuencia_Sustanciass { get; set; }
        public int RowCount { get; set; }
    }
}
