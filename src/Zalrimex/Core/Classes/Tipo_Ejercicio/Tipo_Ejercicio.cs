/*
 * Defines a record keyed by int Clave with a Descripcion string, and a paging model that lists
 * them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_Ejercicio
{
    public class Tipo_Ejercicio
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_EjercicioPagingModel
    {
        public List<Tipo_Ejercicio> Tipo_Ejercicios { get; set; }
        public int RowCount { get; set; }
    }
}
