using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas
{
    public class Detalle_Ejercicios_Rutinas
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// Order and sequence are strings, so sorting compares them as text: "10" sorts before "9".
        /// </summary>
        public string Orden_de_realizacion { get; set; }
        public string Secuencia { get; set; }
        public int? Enfoque_del_Ejercicio { get; set; }
        public Zalrimex.Core.Classes.Tipo_de_Enfoque_del_Ejercicio.Tipo_de_Enfoque_del_Ejercicio Enfoque_del_Ejercicio_Tipo_de_Enfoque_del_Ejercicio { get; set; }
        public int? Ejercicio { get; set; }
        public Zalrimex.Core.Classes.Ejercicios.Ejercicios Ejercicio_Ejercicios { get; set; }
        public string Cantidad_de_series { get; set; }
        public string Cantidad_de_repeticiones { get; set; }
        /// <summary>
        /// The rest time in seconds is stored as text, so any arithmetic on it needs parsing first.
        /// </summary>
        public string Descanso_en_segundos { get; set; }
    }

    public class Detalle_Ejercicios_RutinasPagingModel
    {
        public List<Detalle_Ejercicios_Rutinas> Detalle_Ejercicios_Rutinass { get; set; }
        public int RowCount { get; set; }
    }
}
