using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Horarios_Actividad
{
    /// <summary>
    /// Carries only its Folio key; this type has no other fields.
    /// </summary>
    public class Detalle_Horarios_Actividad
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Detalle_Horarios_ActividadPagingModel
    {
        public List<Detalle_Horarios_Actividad> Detalle_Horarios_Actividads { get; set; }
        public int RowCount { get; set; }
    }
}
