using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Pagos_Especialistas
{
    public class Detalle_Pagos_Especialistas
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// The plan id is named Plan_de_Suscripcion here rather than Suscripcion, so code shared
        /// with the other payment rows cannot use a single property name.
        /// </summary>
        public int? Plan_de_Suscripcion { get; set; }
        public Zalrimex.Core.Classes.Planes_de_Suscripcion_Especialistas.Planes_de_Suscripcion_Especialistas Plan_de_Suscripcion_Planes_de_Suscripcion_Especialistas { get; set; }
        public string Concepto_de_Pago { get; set; }
        public DateTime? Fecha_Limite_de_Pago { get; set; }
        public string Recordatorio_dias { get; set; }
        public int? Forma_de_Pago { get; set; }
        public Zalrimex.Core.Classes.Formas_de_Pago.Formas_de_Pago Forma_de_Pago_Formas_de_Pago { get; set; }
        public DateTime? Fecha_de_Pago { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus_de_Pago.Estatus_de_Pago Estatus_Estatus_de_Pago { get; set; }
        public DateTime? Fecha_de_Suscripcion { get; set; }
        public string Numero_de_Pago { get; set; }
        public string De_Total_de_Pagos { get; set; }
    }

    public class Detalle_Pagos_EspecialistasPagingModel
    {
        public List<Detalle_Pagos_Especialistas> Detalle_Pagos_Especialistass { get; set; }
        public int RowCount { get; set; }
    }
}
