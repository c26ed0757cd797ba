/*
 * Defines a record keyed by int Folio with Descripcion, Tipo_de_Rutina and Nombre_para_Secuencia
 * strings, and a paging model that lists them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_Ejercicio_Rutina
{
    public class Tipo_de_Ejercicio_Rutina
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Kept as a plain string rather than an id, so nothing here links it to Tipo_de_Rutina
        /// records.
        /// </summary>
        public string Tipo_de_Rutina { get; set; }
        public string Nombre_para_Secuencia { get; set; }
    }

    public class Tipo_de_Ejercicio_RutinaPagingModel
    {
        public List<Tipo_de_Ejercicio_Rutina> Tipo_de_Ejercicio_Rutinas { get; set; }
        public int RowCount { get; set; }
    }
}
