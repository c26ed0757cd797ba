/*
 * Lookup row keyed by Folio rather than Clave, with a Descripcion text, plus a paging wrapper that
 * holds a list of rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Reservaciones_Actividad
{
    public class Estatus_Reservaciones_Actividad
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_Reservaciones_ActividadPagingModel
    {
        public List<Estatus_Reservaciones_Actividad> Estatus_Reservaciones_Actividads { get; set; }
        public int RowCount { get; set; }
    }
}
