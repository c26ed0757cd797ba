/*
 * Entity row for one step in an exercise sequence: nullable keys to a
 * Secuencia_de_Ejercicios_en_Rutinas entry, a Tipo_de_Ejercicio_Rutina and a
 * Tipo_de_Enfoque_del_Ejercicio, each beside its navigation object, plus the sequence text; a
 * paging wrapper carries a list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Secuencia_de_Ejercicios
{
    public class Detalle_Secuencia_de_Ejercicios
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// Each int? key may be null, so code that reads the paired object must allow it to be null
        /// as well.
        /// </summary>
        public int? Orden_del_Ejercicio { get; set; }
        public Zalrimex.Core.Classes.Secuencia_de_Ejercicios_en_Rutinas.Secuencia_de_Ejercicios_en_Rutinas Orden_del_Ejercicio_Secuencia_de_Ejercicios_en_Rutinas { get; set; }
        public int? Tipo_de_Ejercicio { get; set; }
        public Zalrimex.Core.Classes.Tipo_de_Ejercicio_Rutina.Tipo_de_Ejercicio_Rutina Tipo_de_Ejercicio_Tipo_de_Ejercicio_Rutina { get; set; }
        public int? Enfoque { get; set; }
        public Zalrimex.Core.Classes.Tipo_de_Enfoque_del_Ejercicio.Tipo_de_Enfoque_del_Ejercicio Enfoque_Tipo_de_Enfoque_del_Ejercicio { get; set; }
        public string Secuencia_del_Ejercicio { get; set; }
    }

    public class Detalle_Secuencia_de_EjerciciosPagingModel
    {
        public List<Detalle_Secuencia_de_Ejercicios> Detalle_Secuencia_de_Ejercicioss { get; set; }
        public int RowCount { get; set; }
    }
}
