/*
 * Entity row for a subscription entry: a plan key and object, start and end dates, a name and cost
 * stored as text, an Estatus_de_Suscripcion key and object, and a starting-week Semanas key and
 * object; a paging wrapper holds a list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Suscripciones_Paciente
{
    public class Detalle_Suscripciones_Paciente
    {
        [Key]
        public int Folio { get; set; }
        public int? Suscripcion { get; set; }
        public Zalrimex.Core.Classes.Planes_de_Suscripcion.Planes_de_Suscripcion Suscripcion_Planes_de_Suscripcion { get; set; }
        /// <summary>
        /// Both dates are nullable, and nothing here checks that Fecha_fin falls after
        /// Fecha_de_inicio.
        /// </summary>
        public DateTime? Fecha_de_inicio { get; set; }
        public DateTime? Fecha_fin { get; set; }
        public string Nombre_de_la_Suscripcion { get; set; }
        public string Costo { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus_de_Suscripcion.Estatus_de_Suscripcion Estatus_Estatus_de_Suscripcion { get; set; }
        public int? Semana_de_inicio { get; set; }
        public Zalrimex.Core.Classes.Semanas.Semanas Semana_de_inicio_Semanas { get; set; }
    }

    public class Detalle_Suscripciones_PacientePagingModel
    {
        public List<Detalle_Suscripciones_Paciente> Detalle_Suscripciones_Pacientes { get; set; }
        public int RowCount { get; set; }
    }
}
