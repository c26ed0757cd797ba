/*
 * Links a Folio-keyed row to one Semanas_Planes record through the nullable Semanas key and its
 * matching object, plus a paging wrapper that carries a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Semanas_Planes
{
    public class MS_Semanas_Planes
    {
        [Key]
        public int Folio { get; set; }
        public int? Semanas { get; set; }
        public Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes Semanas_Semanas_Planes { get; set; }
    }

    public class MS_Semanas_PlanesPagingModel
    {
        public List<MS_Semanas_Planes> MS_Semanas_Planess { get; set; }
        public int RowCount { get; set; }
    }
}
