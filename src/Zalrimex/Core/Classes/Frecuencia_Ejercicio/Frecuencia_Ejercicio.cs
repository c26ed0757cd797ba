/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that pairs a list of
 * these rows with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Frecuencia_Ejercicio
{
    public class Frecuencia_Ejercicio
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Frecuencia_EjercicioPagingModel
    {
        public List<Frecuencia_Ejercicio> Frecuencia_Ejercicios { get; set; }
        public int RowCount { get; set; }
    }
}
