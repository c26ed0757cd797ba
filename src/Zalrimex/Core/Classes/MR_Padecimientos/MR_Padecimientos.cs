/*
 * Links a Folio-keyed row to one Padecimientos record, holding both the nullable key and the
 * Padecimientos object, plus a paging wrapper with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MR_Padecimientos
{
    public class MR_Padecimientos
    {
        [Key]
        public int Folio { get; set; }
        public int? Padecimiento { get; set; }
        public Zalrimex.Core.Classes.Padecimientos.Padecimientos Padecimiento_Padecimientos { get; set; }
    }

    public class MR_PadecimientosPagingModel
    {
        public List<MR_Padecimientos> MR_Padecimientoss { get; set; }
        public int RowCount { get; set; }
    }
}
