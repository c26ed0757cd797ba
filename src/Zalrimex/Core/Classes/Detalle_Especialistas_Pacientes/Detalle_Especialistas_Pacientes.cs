using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Especialistas_Pacientes
{
    public class Detalle_Especialistas_Pacientes
    {
        [Key]
        public int Folio { get; set; }
        public int? Especialista { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Especialista_Spartan_User { get; set; }
        public int? Especialidad { get; set; }
        public Zalrimex.Core.Classes.Especialidades.Especialidades Especialidad_Especialidades { get; set; }
        public DateTime? Fecha_inicio { get; set; }
        public DateTime? Fecha_fin { get; set; }
        public string Cantidad_consultas { get; set; }
        public string Principal { get; set; }
        /// <summary>
        /// Estatus here points to Estatus_Paciente, not to the Estatus type used by other detail
        /// rows, even though the property has the same name.
        /// </summary>
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus_Paciente.Estatus_Paciente Estatus_Estatus_Paciente { get; set; }
    }

    public class Detalle_Especialistas_PacientesPagingModel
    {
        public List<Detalle_Especialistas_Pacientes> Detalle_Especialistas_Pacientess { get; set; }
        public int RowCount { get; set; }
    }
}
