/*
 * Entity carrying only its Folio key, plus a paging wrapper that holds a list of these and an
 * independent RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_de_Padecimientos
{
    public class Detalle_de_Padecimientos
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Detalle_de_PadecimientosPagingModel
    {
        public List<Detalle_de_Padecimientos> Detalle_de_Padecimientoss { get; set; }
        public int RowCount { get; set; }
    }
}
