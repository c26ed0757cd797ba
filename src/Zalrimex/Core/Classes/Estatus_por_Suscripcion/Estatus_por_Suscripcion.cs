/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that pairs a list of
 * these rows with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_por_Suscripcion
{
    public class Estatus_por_Suscripcion
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_por_SuscripcionPagingModel
    {
        public List<Estatus_por_Suscripcion> Estatus_por_Suscripcions { get; set; }
        public int RowCount { get; set; }
    }
}
