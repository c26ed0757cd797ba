/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper holding a list and a
 * separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Duracion_Ejercicio
{
    public class Duracion_Ejercicio
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Duracion_EjercicioPagingModel
    {
        public List<Duracion_Ejercicio> Duracion_Ejercicios { get; set; }
        public int RowCount { get; set; }
    }
}
