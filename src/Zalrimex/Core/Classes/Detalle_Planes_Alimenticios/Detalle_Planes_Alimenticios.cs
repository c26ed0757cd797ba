using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Planes_Alimenticios
{
    public class Detalle_Planes_Alimenticios
    {
        [Key]
        public int Folio { get; set; }
        public int? Tiempo_de_Comida { get; set; }
        public Zalrimex.Core.Classes.Tiempos_de_Comida.Tiempos_de_Comida Tiempo_de_Comida_Tiempos_de_Comida { get; set; }
        /// <summary>
        /// The day is held both as a Dias_de_la_semana reference and as a separate Fecha, and
        /// nothing here keeps the two consistent.
        /// </summary>
        public int? Numero_de_Dia { get; set; }
        public Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana Numero_de_Dia_Dias_de_la_semana { get; set; }
        public DateTime? Fecha { get; set; }
        public int? Platillo { get; set; }
        public Zalrimex.Core.Classes.Platillos.Platillos Platillo_Platillos { get; set; }
        public string Modificado { get; set; }
    }

    public class Detalle_Planes_AlimenticiosPagingModel
    {
        public List<Detalle_Planes_Alimenticios> Detalle_Planes_Alimenticioss { get; set; }
        public int RowCount { get; set; }
    }
}
