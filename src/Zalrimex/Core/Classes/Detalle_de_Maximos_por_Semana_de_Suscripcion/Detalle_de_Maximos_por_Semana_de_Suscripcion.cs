/*
 * Entity row giving maximum start and end weeks as Semanas keys with their objects, the matching
 * maximum dates, and a Periodo text; a paging wrapper holds a list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_de_Maximos_por_Semana_de_Suscripcion
{
    public class Detalle_de_Maximos_por_Semana_de_Suscripcion
    {
        [Key]
        public int Folio { get; set; }
        public int? Semana_de_inicio_maximo_del_Plan { get; set; }
        public Zalrimex.Core.Classes.Semanas.Semanas Semana_de_inicio_maximo_del_Plan_Semanas { get; set; }
        public int? Semana_fin_maxima_del_Plan { get; set; }
        public Zalrimex.Core.Classes.Semanas.Semanas Semana_fin_maxima_del_Plan_Semanas { get; set; }
        /// <summary>
        /// Week keys and dates sit side by side, and nothing here derives one from the other, so
        /// both must be set together.
        /// </summary>
        public DateTime? Fecha_maxima_para_iniciar_el_Plan { get; set; }
        public DateTime? Fecha_maxima_fin_del_Plan { get; set; }
        public string Periodo { get; set; }
    }

    public class Detalle_de_Maximos_por_Semana_de_SuscripcionPagingModel
    {
        public List<Detalle_de_Maximos_por_Semana_de_Suscripcion> Detalle_de_Maximos_por_Semana_de_Suscripcions { get; set; }
        public int RowCount { get; set; }
    }
}
