/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that pairs a list of
 * these rows with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Padecimiento
{
    public class Estatus_Padecimiento
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_PadecimientoPagingModel
    {
        public List<Estatus_Padecimiento> Estatus_Padecimientos { get; set; }
        public int RowCount { get; set; }
    }
}
