using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Pagos_Paciente
{
    public class Detalle_Pagos_Paciente
    {
        [Key]
        public int Folio { get; set; }
        public int? Suscripcion { get; set; }
        public Zalrimex.Core.Classes.Planes_de_Suscripcion.Planes_de_Suscripcion Suscripcion_Planes_de_Suscripcion { get; set; }
        public string Concepto_de_Pago { get; set; }
        public DateTime? Fecha_de_Suscripcion { get; set; }
        public string Numero_de_Pago { get; set; }
        public string De_Total_de_Pagos { get; set; }
        public DateTime? Fecha_Limite_de_Pago { get; set; }
        public string Recordatorio_dias { get; set; }
        public int? Forma_de_Pago { get; set; }
        public Zalrimex.Core.Classes.Formas_de_Pago.Formas_de_Pago Forma_de_Pago_Formas_de_Pago { get; set; }
        /// <summary>
        /// Fecha_de_Pago is nullable, so a row can carry a due date while having no payment date.
        /// </summary>
        public DateTime? Fecha_de_Pago { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus_de_Pago.Estatus_de_Pago Estatus_Estatus_de_Pago { get; set; }
    }

    public class Detalle_Pagos_PacientePagingModel
    {
        public List<Detalle_Pagos_Paciente> Detalle_Pagos_Pacientes { get; set; }
        public int RowCount { get; set; }
    }
}
