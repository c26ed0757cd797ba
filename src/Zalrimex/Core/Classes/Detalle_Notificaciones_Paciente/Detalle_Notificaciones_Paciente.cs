using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente
{
    public class Detalle_Notificaciones_Paciente
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// A null id leaves the row with no linked entry.
        /// </summary>
        public int? Funcionalidad { get; set; }
        public Zalrimex.Core.Classes.Funcionalidades_para_Notificacion.Funcionalidades_para_Notificacion Funcionalidad_Funcionalidades_para_Notificacion { get; set; }
    }

    public class Detalle_Notificaciones_PacientePagingModel
    {
        public List<Detalle_Notificaciones_Paciente> Detalle_Notificaciones_Pacientes { get; set; }
        public int RowCount { get; set; }
    }
}
