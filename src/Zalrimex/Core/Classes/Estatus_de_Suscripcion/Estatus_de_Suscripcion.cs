/*
 * Lookup row of a Clave key and a Descripcion text that Detalle_Suscripciones_Paciente points to
 * through its Estatus key, plus a paging wrapper with a list and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_de_Suscripcion
{
    public class Estatus_de_Suscripcion
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_de_SuscripcionPagingModel
    {
        public List<Estatus_de_Suscripcion> Estatus_de_Suscripcions { get; set; }
        public int RowCount { get; set; }
    }
}
