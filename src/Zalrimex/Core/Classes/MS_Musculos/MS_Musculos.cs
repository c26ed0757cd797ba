/*
 * Links a Folio-keyed row to one Musculos record, whose Folio the nullable Musculo holds, next to
 * that record's object, plus a paging wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Musculos
{
    public class MS_Musculos
    {
        [Key]
        public int Folio { get; set; }
        public int? Musculo { get; set; }
        public Zalrimex.Core.Classes.Musculos.Musculos Musculo_Musculos { get; set; }
    }

    public class MS_MusculosPagingModel
    {
        public List<MS_Musculos> MS_Musculoss { get; set; }
        public int RowCount { get; set; }
    }
}
