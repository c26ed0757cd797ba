using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Frecuencia_Notificaciones
{
    public class Detalle_Frecuencia_Notificaciones
    {
        [Key]
        public int Folio { get; set; }
        public int? Frecuencia { get; set; }
        public Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion Frecuencia_Tipo_Frecuencia_Notificacion { get; set; }
        public int? Dia { get; set; }
        public Zalrimex.Core.Classes.Tipo_Dia_Notificacion.Tipo_Dia_Notificacion Dia_Tipo_Dia_Notificacion { get; set; }
        /// <summary>
        /// Hora is a string, so its type does not enforce a time format.
        /// </summary>
        public string Hora { get; set; }
    }

    public class Detalle_Frecuencia_NotificacionesPagingModel
    {
        public List<Detalle_Frecuencia_Notificaciones> Detalle_Frecuencia_Notificacioness { get; set; }
        public int RowCount { get; set; }
    }
}
