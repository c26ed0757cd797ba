using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Planes_de_Rutinas
{
    public class Detalle_Planes_de_Rutinas
    {
        [Key]
        public int Folio { get; set; }
        public int? Numero_de_Dia { get; set; }
        public Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana Numero_de_Dia_Dias_de_la_semana { get; set; }
        public DateTime? Fecha { get; set; }
        /// <summary>
        /// Order and sequence are strings, so they sort as text unless parsed: "2" sorts after
        /// "10".
        /// </summary>
        public string Orden_de_Realizacion { get; set; }
        public string Secuencia_del_Ejercicio { get; set; }
        public int? Enfoque_del_Ejercicio { get; set; }
        public Zalrimex.Core.Classes.Tipo_de_Enfoque_del_Ejercicio.Tipo_de_Enfoque_del_Ejercicio Enfoque_del_Ejercicio_Tipo_de_Enfoque_del_Ejercicio { get; set; }
        public int? Ejercicio { get; set; }
        public Zalrimex.Core.Classes.Ejercicios.Ejercicios Ejercicio_Ejercicios { get; set; }
        /// <summary>
        /// Realizado is a string flag, so its type does not fix the values it may take.
        /// </summary>
        public string Realizado { get; set; }
    }

    public class Detalle_Planes_de_RutinasPagingModel
    {
        public List<Detalle_Planes_de_Rutinas> Detalle_Planes_de_Rutinass { get; set; }
        public int RowCount { get; set; }
    }
}
